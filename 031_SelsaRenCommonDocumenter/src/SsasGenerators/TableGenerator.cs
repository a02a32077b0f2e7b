/*
 * Writes the documentation section for one SSAS cube dimension treated as a table. It writes a
 * heading with the table name, a property table, a relationships table if there are any
 * relationships, the table's query as a SQL script, and then a separate section for each non-empty
 * collection of attributes, hierarchies, measures and partitions. The dimension to document is
 * held in m_table. It must be set through SetTable before Generate runs, and setting it again lets
 * the same instance document another table. The static getters each read one value from the
 * dimension metadata and are bound by name into the columns of the property table.
 */
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using ColumnGenerators = SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class TableGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// Null until SetTable is called. Generate reads m_table.Name on its first line, so calling
        /// Generate without a table set throws a NullReferenceException.
        /// </summary>
        private CubeDimensionMetadata m_table;
        #endregion //Fields

        #region Properties
        #endregion //Properties

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public TableGenerator(SsasDatabaseContext context) : base(context)
        {
        }
        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Public entry point for choosing the dimension. It only forwards to the private Table
        /// setter, replacing any previously set dimension.
        /// </summary>
        public void SetTable(CubeDimensionMetadata table)
        {
            Table(table);
        }

        /// <summary>
        /// Table generation
        /// </summary>
        /// <param name="generator"></param>
        internal override void Generate(DocumentGenerator generator)
        {
            // The {0} placeholder is filled with the table name, so the start entry in the log
            // identifies which dimension is being written.
            Logging.Logger.Info("Table '{0}' generation started", m_table.Name);

            //Table header
            generator.SetStyle(StyleTypes.Header);
            // The name is wrapped in an h4 heading. Child generators use h5 and h6, so hierarchy
            // and other child headings nest under this one.
            generator.InsertHtml("<h4>" + m_table.Name + "</h4>");

            //Table properties
            GenerateProperties(generator);

            //Table relationships
            GenerateRelationships(generator);

            //Table Query
            var tableQuery = m_table.Dimension.QueryDefinition;
            // The dimension's query definition is written as a SQL script after the relationships
            // section. The blank line that follows separates it from the child object sections.
            Generators.Generator.GenerateSqlScript(generator, tableQuery);
            generator.WriteLine(" ");

            // The child sections come last, so attributes, hierarchies, measures and partitions
            // appear under the table's own properties and query.
            GenerateTableObjectProperties(generator);
            
            Logging.Logger.Info("Table generation finished", m_table.Name);
        }

        internal static bool GetCaseSensitive(CubeDimensionMetadata table)
        {
            // Unlike most getters here, this one and the HasErrors and IsInitialized getters read
            // through Dimension.Table rather than directly from Dimension.
            return table.Dimension.Table.CaseSensitive;
        }

        internal static string GetDateCreated(CubeDimensionMetadata table)
        {
            // Formatting with the invariant culture means the text does not depend on the regional
            // settings of the machine producing the document. The same applies to LastProcessed
            // and LastSchemaUpdate.
            return table.Dimension.CreatedTimestamp.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetDbSchemaName(CubeDimensionMetadata table)
        {
            try
            {
                return table.Dimension.DbSchemaName;
            }
            catch
            {
                //DbSchemaName property is newly added property, but it transfers to older versions. In older versions this property is missing, so this method cannot find it
                return string.Empty;
            }
        }

        internal static string GetDbTableName(CubeDimensionMetadata table)
        {
            return table.Dimension.DbTableName;
        }

        internal static string GetDescription(CubeDimensionMetadata table)
        {
            return table.Dimension.Description;
        }

        internal static bool GetHasErrors(CubeDimensionMetadata table)
        {
            return table.Dimension.Table.HasErrors;
        }

        internal static bool GetIsInitialized(CubeDimensionMetadata table)
        {
            return table.Dimension.Table.IsInitialized;
        }

        internal static bool GetIsLoaded(CubeDimensionMetadata table)
        {
            return table.Dimension.IsLoaded;
        }

        internal static bool GetIsLogical(CubeDimensionMetadata table)
        {
            return table.Dimension.IsLogical;
        }

        internal static string GetLastProcessed(CubeDimensionMetadata table)
        {
            return table.Dimension.LastProcessed.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetLastSchemaUpdate(CubeDimensionMetadata table)
        {
            return table.Dimension.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetState(CubeDimensionMetadata table)
        {
            // The State value is turned into text with ToString because the property table's data
            // columns take strings.
            return table.Dimension.State.ToString();
        }

        /// <summary>
        /// This shares its name with object.GetType. Because it is static and takes a parameter, it
        /// is an overload rather than a replacement, and it is bound below as the source of the
        /// "Table type" column.
        /// </summary>
        internal static string GetType(CubeDimensionMetadata table)
        {
            return table.Dimension.TableType;
        }

        /// <summary>
        /// Generates documentation
        /// </summary>
        /// <param name="objectsGenerator">Objects generator</param>
        /// <param name="generator">Document generator</param>
        private static void GenerateDocumentation(Generators.Generator objectsGenerator, DocumentGenerator generator)
        {
            // The parameter is typed as the base Generator, so the attribute, hierarchy, measure
            // and partition generators can all be passed through this one call.
            objectsGenerator.Generate(generator);
        }


        /// <summary>
        /// Generates properties
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Table has properties section
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Table properties");

            // Each entry pairs a getter with a label. Boolean getters go through the YesNo column
            // generator and string getters through the Data column generator. The properties
            // appear in the order of this list.
            var tableDescription = new TableDescription<SsasDatabaseContext, CubeDimensionMetadata>
            {
                Columns =
                {
                    new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetBooleanValueSimple(GetCaseSensitive),
                        "Case sensitive"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetDbSchemaName),
                        "Database schema name"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetDbTableName),
                        "Database table name"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetDateCreated),
                        "Date created"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetDescription),
                        "Description"),
                    new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetBooleanValueSimple(GetHasErrors),
                        "Has errors"),
                    new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetBooleanValueSimple(GetIsInitialized),
                        "Is initialized"),
                    new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetBooleanValueSimple(GetIsLoaded),
                        "Is loaded"),
                    new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnYesNoGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetBooleanValueSimple(GetIsLogical),
                        "Is logical"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetLastProcessed),
                        "Last processed"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetLastSchemaUpdate),
                        "Last schema update"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetState),
                        "State"),
                    new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>(
                        new ColumnGenerators.TableColumnDataGenerator<SsasDatabaseContext, CubeDimensionMetadata>.
                            GetStringDataSimple(GetType),
                        "Table type")
                }
            };

            // A new SsasDatabaseContext is built from the current server and database and passed
            // with m_table and the column list to the generic property-table generator.
            TableGenerator<SsasDatabaseContext, CubeDimensionMetadata>.GeneratePropertyTable(generator,
                new SsasDatabaseContext(Context.Server, Context.Database), m_table, tableDescription);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Generates relationships section
        /// </summary>
        private void GenerateRelationships(DocumentGenerator generator)
        {
            // A dimension with no relationships gets no header and no empty table. The whole
            // section is skipped.
            if (m_table.Dimension.Relationships.Count == 0)
            {
                return;
            }

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Relationships");

            //Columns header
            generator.SetStyle(StyleTypes.TableCaption);
            // Three relative column widths, 45, 10 and 45, add up to 100. The narrow middle column
            // holds the arrow between the two key columns.
            generator.StartTable(new[]
            {
                new WidthDescription(45, true),
                new WidthDescription(10, true),
                new WidthDescription(45, true)
            }, new WidthDescription(95, true));

            // The caption style is saved and restored around the first cell, so the header text is
            // written in the TableCaption style set just above.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Foreign key column");
            generator.InsertCell();
            // The second header cell is left empty because the middle column only holds the arrow
            // symbol.
            generator.InsertCell();
            generator.Write("Primary key column");

            generator.EndRow();

            // Columns
            generator.SaveStyle();
            // Body rows use the Table style instead of the caption style used for the header row.
            generator.SetStyle(StyleTypes.Table);

            // Each relationship gives one row, laid out as From, then the arrow, then To. The
            // foreign key column is on the left and the primary key column on the right.
            foreach (var relationship in m_table.Dimension.Relationships)
            {
                //--------- Foreign key column ---------
                generator.InsertCell();
                generator.InsertHyperlink(relationship.From);

                //--------- Symbol ---------
                generator.InsertCell();
                generator.InsertHyperlink(@"->");

                //-------- Primary key column ---------
                generator.InsertCell();
                generator.InsertHyperlink(relationship.To);

                generator.EndRow();
            }
            // Ends the table, then a blank line before the query section.
            generator.EndTable();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Generates generator "columns" part
        /// </summary>
        private void GenerateTableObjectProperties(DocumentGenerator generator)
        {
            //Attributes
            if (m_table.Attributes.Count > 0)
            {
                // The table name is written just before each child section's own heading, and the
                // same pattern is repeated for every section below. Every section gets a new
                // generator built from the shared Context and m_table.
                generator.Write(m_table.Name);
                TableColumnsGenerator generatorAttributes = new TableColumnsGenerator(Context, m_table);
                GenerateDocumentation(generatorAttributes, generator);
            }

            // Hierarchies
            if (m_table.Hierarchies.Count > 0)
            {
                // The count is checked on m_table.Hierarchies, but TableHierarchiesGenerator
                // builds its list from m_table.Dimension.Hierarchies.
                generator.Write(m_table.Name);
                TableHierarchiesGenerator generatorHierarchies = new TableHierarchiesGenerator(Context, m_table);
                GenerateDocumentation(generatorHierarchies, generator);
            }

            //Measures
            if (m_table.Measures.Count > 0)
            {
                generator.Write(m_table.Name);
                TableMeasuresGenerator generatorMeasures = new TableMeasuresGenerator(Context, m_table);
                GenerateDocumentation(generatorMeasures, generator);
            }

            //Partitions
            if (m_table.Partitions.Count > 0)
            {
                generator.Write(m_table.Name);
                TablePartitionsGenerator generatorPartitions = new TablePartitionsGenerator(Context, m_table);
                GenerateDocumentation(generatorPartitions, generator);
            }
        }

        /// <summary>
        /// Sets generator properties
        /// </summary>
        /// <param name="table"></param>
        private void Table(CubeDimensionMetadata table)
        {
            // Replaces the current dimension. Nothing from a previously set table is kept.
            m_table = table;
        }
        #endregion //Methods
    }
}
