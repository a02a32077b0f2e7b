/*
 * Produces a table statistics summary for a given list of tables: a bookmarked header, a short
 * index of hyperlinks, and then tables of extent, page and row statistics. Generate stores the
 * document generator and the loaded statistics in fields. The private section methods read both,
 * so they work only after Generate has set them. The statistics are loaded once, and the same list
 * feeds all three tables, each of which starts with a column linking to the table object.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Table statistics generator
    /// </summary>
    internal class TableStatisticsGenerator : ObjectGenerator
    {
        /// <summary>
        /// The list of tables
        /// </summary>
        private readonly List<SqlObject> m_tables;

        /// <summary>
        /// Document generator
        /// </summary>
        private DocumentGenerator m_generator;

        /// <summary>
        /// Statistics loaded in Generate from m_tables. They are the shared row source for the
        /// extent, page and row tables.
        /// </summary>
        List<TableStatistics> m_tablesStatistics;

        /// <summary>
        /// Keeps the caller's table list by reference. Nothing is loaded until Generate runs.
        /// </summary>
        public TableStatisticsGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> tables) : base(context)
        {
            m_tables = tables;
        }

        internal override void Generate(DocumentGenerator documentGenerator)
        {
            // Saved to a field because the section methods below take no parameters and write
            // through m_generator.
            m_generator = documentGenerator;
            m_generator.SetStyle(StyleTypes.Header);
            m_generator.StartBookmark(Context, "Table Statistics Summary");
            m_generator.WriteLine("Table statistics summary");
            m_generator.EndBookmark();
            
            m_generator.SetStyle(StyleTypes.SecondaryHeader);
            m_generator.WriteLine("Statistics pages");
            m_generator.SetStyle(StyleTypes.Section);
            // The bookmark names in these three links must match the StartBookmark names used by
            // the section methods, which create the targets later in the document.
            m_generator.InsertHyperlinkNewLine("Page statistics", Context, "Page Statistics");
            m_generator.InsertHyperlinkNewLine("Extent statistics", Context, "Extent Statistics");
            m_generator.InsertHyperlinkNewLine("Row statistics", Context, "Row Statistics");
            
            // A single load serves all three sections. The document generator's options are passed
            // through to the load.
            m_tablesStatistics = Context.Database.LoadTablesStatistics(m_tables, m_generator.Options);

            // Sections are written extent, page, row, while the links above list page first. The
            // links resolve by bookmark name, so changing either order does not change which
            // section a link reaches.
            GenerateExtentStatistics();
            GeneratePageStatistics();
            GenerateRowStatistics();
        }

        /// <summary>
        /// Writes the Extent Statistics header inside its bookmark and then the extent table. The
        /// page and row methods follow the same two-step pattern.
        /// </summary>
        private void GenerateExtentStatistics()
        {
            m_generator.SetStyle(StyleTypes.Header);
            m_generator.StartBookmark(Context, "Extent Statistics");
            m_generator.WriteLine("Extent statistics");
            m_generator.EndBookmark();

            GenerateExtentTable();
        }

        /// <summary>
        /// Builds an eight-column table: the linked table name plus seven extent and fragmentation
        /// values, each read from a TableStatistics item by a DelegateHelper accessor.
        /// </summary>
        private void GenerateExtentTable()
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, TableStatistics> tableDescription =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, TableStatistics>();

            tableDescription.Header = "Extent statistics";
            tableDescription.TableWidth = new WidthDescription(95, true);
            // ShowCount is off and AlwaysShowTable is on for all three statistics tables. The
            // assemblies list differs: it sets an empty-list message and a counter name instead.
            tableDescription.ShowCount = false;
            tableDescription.AlwaysShowTable = true;

            // The name column is a link built from the table object obtained through
            // GetTableObject, not plain text.
            tableDescription.Columns.Add(new TableColumnLinkGenerator<TableStatistics>(DelegateHelper.GetTableObject, Resources.NAME_COLUMN_CAPTION));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetExtentsCount, "Count"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetSwitches, "Switches"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetScanDensity, "Scan density %"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetBestCount, "Best count"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetActualCount, "Actual count"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetLogicalFrag, "Logical frag %"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetExtentFrag, "Extent frag %"));

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, TableStatistics>.
                GenerateTable(m_generator, Context, m_tablesStatistics, tableDescription);
        }

        private void GeneratePageStatistics()
        {
            m_generator.SetStyle(StyleTypes.Header);
            m_generator.StartBookmark(Context, "Page Statistics");
            m_generator.WriteLine("Page statistics");
            m_generator.EndBookmark();

            GeneratePageTable();
        }

        /// <summary>
        /// Same layout as the extent table, with five columns: linked name, page count, average
        /// page density, average free bytes and forwarded record count.
        /// </summary>
        private void GeneratePageTable()
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, TableStatistics> tableDescription =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, TableStatistics>();

            tableDescription.Header = "Page statistics";
            tableDescription.TableWidth = new WidthDescription(95, true);
            tableDescription.ShowCount = false;
            tableDescription.AlwaysShowTable = true;

            tableDescription.Columns.Add(new TableColumnLinkGenerator<TableStatistics>(DelegateHelper.GetTableObject, Resources.NAME_COLUMN_CAPTION));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetPagesCount, "Count"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetAvgPageDensity, "Avg. page density %"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetAvgBytesFree, "Avg. Bytes free"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetForwardedRecordsCount, "Forwarded records count"));
            
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, TableStatistics>.
                GenerateTable(m_generator, Context, m_tablesStatistics, tableDescription);
        }

        private void GenerateRowStatistics()
        {
            m_generator.SetStyle(StyleTypes.Header);
            m_generator.StartBookmark(Context, "Row Statistics");
            m_generator.WriteLine("Row statistics");
            m_generator.EndBookmark();

            GenerateRowTable();
        }
        
        /// <summary>
        /// Five columns: linked name, row count, and minimum, maximum and average record size in
        /// bytes, as the captions state.
        /// </summary>
        private void GenerateRowTable()
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, TableStatistics> tableDescription =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, TableStatistics>();

            tableDescription.Header = "Row statistics";
            tableDescription.TableWidth = new WidthDescription(95, true);
            tableDescription.ShowCount = false;
            tableDescription.AlwaysShowTable = true;

            tableDescription.Columns.Add(new TableColumnLinkGenerator<TableStatistics>(DelegateHelper.GetTableObject, Resources.NAME_COLUMN_CAPTION));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetRowsCount, "Count"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetMinimumRecordSize, "Min. size B"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetMaximumRecordSize, "Max. size B"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<TableStatistics>(DelegateHelper.GetAverageRecordSize, "Avg. size B"));
            
            // Last of the three tables fed from the same m_tablesStatistics list. None of the
            // section methods reloads data.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, TableStatistics>.
                GenerateTable(m_generator, Context, m_tablesStatistics, tableDescription);
        }
    }
}
