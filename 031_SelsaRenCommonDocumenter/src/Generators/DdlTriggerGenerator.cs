/*
 * Writes one DDL trigger's section into the document. The section starts with a bookmarked title
 * and its description. Option checks keyed on DictKey decide whether a properties table and a
 * creation options table follow, and the dependencies, extended properties and SQL script close
 * the section. The trigger must be assigned through the write-only DdlTrigger property before
 * Generate runs, because DictKey and every step of Generate read that field. CLR triggers get
 * assembly columns in place of the Encrypted flag and never get the creation options section.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generator dedicated to generating documentation for DDL triggers
    /// </summary>
    class DdlTriggerGenerator : ObjectGenerator
    {
        /// <summary>
        /// The trigger being documented; keeping it in a field lets the list generator reuse one
        /// instance by reassigning it before each Generate call.
        /// </summary>
        private Sql2005DDLTrigger ddlTrigger;

        public DdlTriggerGenerator(Contexts.IDatabaseContext<Internal.DataSources.IDatabaseDatasource> context) :
            base(context)
        {
        }

        #region Properties

        public Sql2005DDLTrigger DdlTrigger
        {
            // Write-only, and nothing here clears it, so Generate works on whichever trigger was
            // assigned last, or null if none was.
            set { ddlTrigger = value; }
        }

        internal string DictKey
        {
            // Recomputed on every read from the current trigger and context, so it follows each
            // reassignment; it is the key for the per-object option checks such as "Properties"
            // and "OptionsSection".
            get { return DictKeyProvider.GetObjectKey(ObjectType.DDLTrigger, ddlTrigger, this.Context); }
        }

        #endregion
        #region Methods

        internal override void Generate(DocumentGenerator generator)
        {
            //Generate the object name, docmarks, links.
            generator.StartBookmark(Context, ddlTrigger);
            // The title sits between StartBookmark and EndBookmark so the bookmark spans the
            // heading for this trigger.
            GenerateTitle(generator, ddlTrigger, "DDL trigger", GeneralHelper.GetFullObjectName(Database, ddlTrigger, generator.Options));
            generator.EndBookmark();

            //Generate the description
            GenerateDescription(generator, ddlTrigger, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            // This one check picks the column set of the properties table and also suppresses the
            // creation options section.
            bool isCLR = ddlTrigger is Sql2005CLRDDLTrigger;

            //Generate the properties
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("DDL trigger properties ");

                TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new
                    TableDescription< Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                // A CLR trigger shows its assembly as a link plus the class and method names; a
                // T-SQL trigger shows the Encrypted yes/no column instead.
                if (isCLR)
                {
                    description.Columns.Add(new Internal.ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetClrDdlTriggerAssembly, "Assembly"));

                    description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetClrDdlTriggerAssemblyClass, "Assembly class"));

                    description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetClrDdlTriggerAssemblyMethod, "Assembly method"));
                }
                else
                {
                    description.Columns.Add(
                        new Internal.ColumnGenerators.TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetEncrypted, "Encrypted", new WidthDescription(100)));
                }

                // Columns common to both kinds are added after the kind-specific ones, so those
                // always come first in the table.
                description.Columns.Add(
                    new Internal.ColumnGenerators.TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetTriggerDisabled, "Disabled", new WidthDescription(100)));

                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));

                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTriggerImplementationType, "Implementation type"));

                //Generate the properties table
                TableGenerator<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, ddlTrigger, description);
            }

            //Generate the creation options
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "OptionsSection") && !isCLR)
            {
                // Reached only for non-CLR triggers whose "OptionsSection" option is checked; a
                // CLR trigger skips it even with the option set.
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Creation options");

                TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new
                    TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetQuotedIdentifierOn, "QUOTED_IDENTIFIER"));
                
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAnsiNullsOn, "ANSI_NULLS"));

                //Generate the creation options table
                TableGenerator<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, ddlTrigger, description);
            }

            // One progress increment per trigger, taken after the tables and before dependencies
            // and script.
            generator.SetPartialProgressInc();

            //Generate the dependencies
            GenerateDependencies(generator, ddlTrigger);

            //Generate the extended properties
            GenerateExtendedProperties(generator, ddlTrigger);

            //Generate the SQL script
            GenerateSqlScript(generator, ddlTrigger);
        }

        #endregion
    }
}
