/*
 * Writes the document section for one partition scheme: a bookmarked title, its description, an
 * optional properties block, then a progress tick, dependencies, extended properties and the SQL
 * script. The scheme comes in through the write-only PartitionScheme setter and must be set before
 * Generate runs. The list generator reuses one instance for every scheme, so the field holds
 * whichever scheme was assigned last. DictKey is derived from that same field, so the option
 * lookups in Generate refer to the current scheme.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using Sql2005PartitionScheme = SelsaRen.Common.Scripting.Sql2005PartitionScheme;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class PartitionSchemeGenerator : ObjectGenerator
    {
        /// <summary>
        /// Holds the scheme being documented; it is null until the setter is called and is read by
        /// both DictKey and Generate.
        /// </summary>
        private Sql2005PartitionScheme partitionScheme;

        public PartitionSchemeGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        /// <summary>
        /// Recomputed on every read from the current scheme and Context; Generate uses it to ask
        /// the option collection which sections are enabled for this scheme.
        /// </summary>
        internal string DictKey 
        { 
            get
            { 
                return DictKeyProvider.GetObjectKey(ObjectType.PartitionScheme, partitionScheme, Context);
            }
        }

        /// <summary>
        /// Write-only; the caller assigns a new scheme before each Generate call.
        /// </summary>
        public Sql2005PartitionScheme PartitionScheme
        {
            set
            {
                partitionScheme = value;
            }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The bookmark wraps only the title, so links to this scheme land on its heading.
            generator.StartBookmark(Context, partitionScheme);
            GenerateTitle(generator, partitionScheme, "Partition scheme",
                          GeneralHelper.GetFullObjectName(Database, (ISqlObject) partitionScheme, generator.Options));
            generator.EndBookmark();

            // The third argument tells GenerateDescription whether the ExtendedProperties option
            // is checked under this scheme's key.
            GenerateDescription(generator, partitionScheme, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            // One option gates both the property table and the file group table below.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Partition scheme properties ");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription =
                        new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                // Builds a two-column property table: a link to the scheme's partition function
                // and its Id.
                tableDescription.Columns.Add(
                        new TableColumnLinkGenerator<SqlObject>(new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(
                                                                     DelegateHelper.GetPartitionFunction),
                                                                "Partition function"));
                tableDescription.Columns.Add(
                        new TableColumnDataGenerator<SqlObject>(
                                new TableColumnDataGenerator<SqlObject>.GetStringDataSimple(DelegateHelper.GetId),
                                Resources.COLUMN_ID));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, partitionScheme, tableDescription);

                // Copies FileGroups into a plain list of SqlObject for GenerateTable, keeping
                // their enumeration order.
                var propertyTables = new System.Collections.Generic.List<SqlObject>();
                foreach (SqlObject propertyTable in partitionScheme.FileGroups)
                {
                    propertyTables.Add(propertyTable);
                }

                var tableDescrip = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                tableDescrip.Header = "File groups";
                tableDescrip.TableWidth = new WidthDescription(95, true);
                tableDescrip.CheckObject = null;
                // The Number column counts rows, so three file groups are numbered 1, 2 and 3; it
                // has width 8 within a table of width 95.
                tableDescrip.Columns.Add(
                    new TableColumnIncrementGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>("Number",
                                                                                                        new WidthDescription(
                                                                                                 8, true)));
                tableDescrip.Columns.Add(
                    new TableColumnDataGenerator<SqlObject>(
                            new TableColumnDataGenerator<SqlObject>.GetStringDataSimple(DelegateHelper.GetQuotedName),
                            "File groups"));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context,
                                                                                  propertyTables, tableDescrip);
            }

            // Runs whether or not Properties is checked, so each scheme advances progress by
            // exactly one step.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, partitionScheme);
            GenerateExtendedProperties(generator, partitionScheme);

            // The SQL script is written last, after the dependencies and extended properties.
            GenerateSqlScript(generator, partitionScheme);
        }
    }
}
