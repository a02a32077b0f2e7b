/*
 * Writes the detailed block for one hierarchy: an h6 heading, a property table, and a levels table
 * when the hierarchy has levels. The hierarchy is held in m_hierarchy. SetHierarchy must come
 * before Generate, and the hierarchies section reuses one instance by swapping this field between
 * calls. Property values come from instance getters that are bound as delegates into the columns
 * of the table description.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Other;
using ColumnGenerators = SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class TableHierarchyGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// Null until SetHierarchy is called. Generate reads m_hierarchy.Name at once, so calling
        /// Generate without a hierarchy set throws a NullReferenceException.
        /// </summary>
        private HierarchyMetadata m_hierarchy;
        #endregion //Fields

        #region Properties
        #endregion //Properties

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Ssas database context</param>
        public TableHierarchyGenerator(SsasDatabaseContext context) : base(context)
        {
        }
        #endregion //Constructor

        #region Methods
        /// <summary>
        /// Sets the hierarchy to generate
        /// </summary>
        public void SetHierarchy(HierarchyMetadata hierarchy)
        {
            Hierarchy(hierarchy);
        }

        /// <summary>
        /// Generates hierarchy documentation
        /// </summary>
        /// <param name="generator">Word document generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            //Hierarchy header
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + m_hierarchy.Name + "</h6>");

            // Properties are written before levels, so the levels table follows the property table
            // under the same h6 heading.
            GenerateProperties(generator);
            GenerateLevelProperties(generator);
        }

        /// <summary>
        /// Used as the yes/no source for the "Allow duplicate names" column. Unlike the static
        /// getters of the table generator, these getters are instance methods.
        /// </summary>
        internal bool GetAllowDuplicateNames(HierarchyMetadata hierarchy)
        {
            return hierarchy.AllowDuplicateNames;
        }

        internal string GetIsRemoved(HierarchyMetadata hierarchy)
        {
            return ParameterToStringIfNotNullOrEmpty<string>(hierarchy.AllMemberName);
        }
        
        internal string GetMemberKeysUnique(HierarchyMetadata hierarchy)
        {
            // The type argument gives the declared type of the value passed to the inherited
            // ParameterToStringIfNotNullOrEmpty helper. The same helper turns the processing state
            // and structure type into text below.
            return ParameterToStringIfNotNullOrEmpty<MemberKeysUniqueMetadata>(hierarchy.MemberKeysUnique);
        }

        internal string GetProcessingState(HierarchyMetadata hierarchy)
        {
            return ParameterToStringIfNotNullOrEmpty<ProcessingStateMetadata>(hierarchy.ProcessingState);
        }

        internal string GetState(HierarchyMetadata hierarchy)
        {
            return ParameterToStringIfNotNullOrEmpty<HierarchyStructureTypeMetadata>(hierarchy.StructureType);
        }

        internal string GetStructureType(HierarchyMetadata hierarchy)
        {
            return ParameterToStringIfNotNullOrEmpty<HierarchyStructureTypeMetadata>(hierarchy.StructureType);
        }

        internal string GetVisble(HierarchyMetadata hierarchy)
        {
            return ParameterToStringIfNotNullOrEmpty<HierarchyStructureTypeMetadata>(hierarchy.StructureType);
        }

        /// <summary>
        /// Generates level properties
        /// </summary>
        /// <param name="generator">The word document</param>
        private void GenerateLevelProperties(DocumentGenerator generator)
        {
            // A hierarchy without levels gets no "Levels" header and no empty table.
            if (m_hierarchy.Levels.Count == 0)
            {
                return;
            }

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Levels");

            //Columns header
            generator.SetStyle(StyleTypes.TableCaption);
            // The Name column gets 40 and the two remaining columns 30 each, for a total of 100.
            generator.StartTable(new[]
            {
                new WidthDescription(40, true),
                new WidthDescription(30, true),
                new WidthDescription(30, true)
            }, new WidthDescription(95, true));

            // The caption style is kept around the first cell, so the header text is written in
            // TableCaption style.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Hide member if");
            generator.InsertCell();
            generator.Write("Description");

            generator.EndRow();

            // Columns
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Each level gives one row. Its name is written directly, while "Hide member if" and
            // the description go through the inherited InsertHyperlinkIfNotNullOrEmpty helper.
            foreach (var level in m_hierarchy.Levels)
            {
                //-------- Name ---------
                generator.InsertCell();
                generator.InsertHyperlink(level.Name);

                //-------- Hide member if --------
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, level.HideMemberIf);

                //-------- Description --------
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, level.Description);
                generator.EndRow();
            }
            generator.EndTable();
            // Restores the style saved before the rows switched to the Table style, so text after
            // the table is not written in table style.
            generator.RestoreStyle();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Generates hierarchy properties
        /// </summary>
        /// <param name="generator">The word document</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Hierarchy has properties section
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Hierarchy properties");

            // The list holds one yes/no column and three string columns. The rows of the property
            // table follow this order.
            var tableDescription = new TableDescription<SsasDatabaseContext, HierarchyMetadata>
            {
                Columns =
                {
                    new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, HierarchyMetadata>(
                        new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, HierarchyMetadata>.
                            GetBooleanValueSimple(GetAllowDuplicateNames),
                        "Allow duplicate names"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, HierarchyMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, HierarchyMetadata>.
                            GetStringDataSimple(GetMemberKeysUnique),
                        "Member keys unique"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, HierarchyMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, HierarchyMetadata>.
                            GetStringDataSimple(GetProcessingState),
                        "Processing state"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, HierarchyMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, HierarchyMetadata>.
                            GetStringDataSimple(GetStructureType),
                        "Structure type")
                }
            };

            // A new SsasDatabaseContext is built from the current server and database and passed
            // with m_hierarchy and the column list to the generic property-table generator.
            TableGenerator<SsasDatabaseContext, HierarchyMetadata>.GeneratePropertyTable(generator,
                new SsasDatabaseContext(Context.Server, Context.Database), m_hierarchy, tableDescription);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Sets generator properties
        /// </summary>
        /// <param name="hierarchy">New hierarchy</param>
        private void Hierarchy(HierarchyMetadata hierarchy)
        {
            // Overwrites the current hierarchy, so each Generate call documents only the hierarchy
            // set most recently.
            m_hierarchy = hierarchy;
        }
        #endregion //Methods
    }
}
