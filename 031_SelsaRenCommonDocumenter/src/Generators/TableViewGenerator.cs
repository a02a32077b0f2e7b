/*
 * Base class for generators of table-like objects that picks a set of permission columns based on
 * server version and provides helpers that render index and statistics sections. Derived
 * generators call these helpers from their own Generate method. Each list helper builds a
 * TableDescription with a header, empty-list text and column generators, then hands it, the rows
 * and the shared Context to TableGenerator.GenerateTable. Statistics come in two forms: a summary
 * list, and separate detail pages written one after another by a single reused StatisticGenerator.
 */
#region Using directives

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Internal.DataSources;

#endregion

namespace SelsaRen.Common.Documenter.Generators
{
    internal abstract class TableViewGenerator : ObjectGenerator
    {
        /// <summary>
        /// Nine permission names, each paired with the caption shown for it. The captions that
        /// contain \r\n split across two lines in the header.
        /// </summary>
        private static readonly PermissionDescription[] s_permissionDescriptions = new[]
            {
                new PermissionDescription("ALTER",              "Alter"),
                new PermissionDescription("CONTROL",            "Control"),
                new PermissionDescription("SELECT",             "Select"),
                new PermissionDescription("INSERT",             "Insert"),
                new PermissionDescription("UPDATE",             "Update"),
                new PermissionDescription("DELETE",             "Delete"),
                new PermissionDescription("REFERENCES",         "DRI"),
                new PermissionDescription("TAKE OWNERSHIP",     "Take\r\nOwnership"),
                new PermissionDescription("VIEW DEFINITION",    "View\r\nDefinition")
            };

        /// <summary>
        /// Reduced set of five permissions, used when the server version does not exceed 80. It has
        /// no ALTER, CONTROL, TAKE OWNERSHIP or VIEW DEFINITION entries.
        /// </summary>
        private static readonly PermissionDescription[] s_permissionDescriptions2000 = new[]
            {
                new PermissionDescription("SELECT",             "Select"),
                new PermissionDescription("INSERT",             "Insert"),
                new PermissionDescription("UPDATE",             "Update"),
                new PermissionDescription("DELETE",             "Delete"),
                new PermissionDescription("REFERENCES",         "DRI")
            };

        internal TableViewGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {

        }

        protected PermissionDescription[] PermissionDescriptions
        {
            get
            {
                // The test is strictly greater than. A ServerVersion of exactly 80 still gets the
                // five-entry list, while 90 gets all nine entries.
                if (Context.Database.ServerVersion > 80)
                {
                    return s_permissionDescriptions;
                }

                return s_permissionDescriptions2000;
            }
        }

        /// <summary>
        /// Renders the given indexes as one table with name, key columns, description, primary and
        /// unique flags, size and fill factor. The caller decides whether to call it at all. An
        /// empty list is still passed to GenerateTable, together with the "No indexes exist" text.
        /// </summary>
        protected void GenerateIndexList(DocumentGenerator generator, List<SqlSubObject> indexes)
        {
            var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
            tableDescription.Header = "Indexes";
            tableDescription.OnEmptyList = "No indexes exist";
            tableDescription.TableWidth = new WidthDescription(95, true);
            tableDescription.CheckObject = null;
            tableDescription.ObjectNameForCounter = "index/indexes";

            tableDescription.Columns.Add(new TableColumnObjectNameGenerator("Name", new WidthDescription(120), false));
            tableDescription.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetColumnName, "Key columns"));
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator("Description", new WidthDescription(150)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(DelegateHelper.IsSqlIndexesPrimary, "Primary", new WidthDescription(75)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(DelegateHelper.IsSqlIndexesUnique, "Unique", new WidthDescription(70)));
            tableDescription.Columns.Add(
                new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetIndexSize, "Size KB"));
            tableDescription.Columns.Add(
                new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetFillFactor, "Fill factor"));

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, indexes, tableDescription);
        }

        /// <summary>
        /// Writes one page per statistic by reusing a single StatisticGenerator. SetStatistic must
        /// run before each Generate, otherwise Generate would work with whichever statistic was set
        /// last.
        /// </summary>
        protected void GenerateStatisticPages(DocumentGenerator generator, SubObjectsCollection statisticsCollection)
        {
            var stackGenerator = new StatisticGenerator(Context);

            foreach (SqlStatistics statistics in statisticsCollection)
            {
                stackGenerator.SetStatistic(statistics);
                stackGenerator.Generate(generator);
            }
        }

        /// <summary>
        /// Builds a summary table of statistics with two columns: a link column fed by
        /// DelegateHelper.GetSubObject, and the description.
        /// </summary>
        protected void GenerateStatisticsList(DocumentGenerator generator, SubObjectsCollection statisticsCollection)
        {
            var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
            tableDescription.Header = "Statistics";
            tableDescription.OnEmptyList = "No statistics exist";
            tableDescription.TableWidth = new WidthDescription(95, true);
            tableDescription.CheckObject = null;
            tableDescription.ObjectNameForCounter = "statistics";

            tableDescription.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(
                DelegateHelper.GetSubObject,
                Resources.NAME_COLUMN_CAPTION));
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator());

            // GenerateTable takes a List of SqlSubObject, so the collection is copied item by
            // item. The foreach casts each element to SqlStatistics, so any element of another
            // type would throw InvalidCastException.
            List<SqlSubObject> sqlStatistics = new List<SqlSubObject>();

            foreach (SqlStatistics statisticse in statisticsCollection)
            {
                sqlStatistics.Add(statisticse);
            }

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, sqlStatistics, tableDescription);
        }
    }
}
