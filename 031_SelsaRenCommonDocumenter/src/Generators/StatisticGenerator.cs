/*
 * Writes one statistics object's section: a bookmarked header naming the statistic and its parent,
 * the description, a property table, a table of its columns, and a structure-and-age table. The
 * structure-and-age values come from Database.LoadIndexStatistics, and the section ends with
 * extended properties and the SQL script. The caller must call SetStatistic before Generate,
 * because every part of Generate reads the statistic field. None of the sections in Generate is
 * gated on a per-object option, unlike the service sections.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class StatisticGenerator : ObjectGenerator
    {
        /// <summary>
        /// Holds the statistic being documented. It is null until SetStatistic is called, and
        /// Generate dereferences it, including its Parent.
        /// </summary>
        private SqlStatistics statistic;

        public StatisticGenerator(IDatabaseContext<IDatabaseDatasource> context) : base (context)
        {
        }

        /// <summary>
        /// Can be called again between Generate calls, so one instance can document several
        /// statistics in turn.
        /// </summary>
        public void SetStatistic(SqlStatistics value)
        {
            this.statistic = value;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The verbose line names the database, not the statistic, and is written each time
            // Generate runs in batch mode.
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingStatistics, Database.Name));

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, statistic);
            generator.Write("Statistics: ");
            // Builds the heading from the statistic's sub-object name and its parent's name, for
            // example "Statistics: name on parent", formatted with the invariant culture.
            generator.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} on {1}", GeneralHelper.GetSubObjectName(statistic, generator.Options), statistic.Parent.Name));
            generator.EndBookmark();

            GenerateDescription(generator, statistic);
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Statistics Properties");
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> description =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
            // The property table describes the single statistic, so the row count is hidden and an
            // empty list prints nothing.
            description.ShowCount = false;
            description.OnEmptyList = string.Empty;
            description.ObjectNameForCounter = "column(s)";
            description.Columns.Add(
                new TableColumnDataGenerator<SqlSubObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexId), Resources.COLUMN_ID));
            // Shows the statistic's don't-recompute flag as a Yes/No value in a column 210 wide.
            description.Columns.Add(
                new TableColumnYesNoGenerator<SqlSubObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetStatisticDontRecompute),
                    "Don't recompute statistics",
                    new WidthDescription(210)));
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GeneratePropertyTable(
                generator, Context, statistic, description);
            TableDescription<IDatabaseContext<IDatabaseDatasource>, IColumn> columnDescription =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, IColumn>();
            columnDescription.Header = "Statictics Columns";
            columnDescription.OnEmptyList = "No recordsets returned";
            columnDescription.ShowCount = false;
            columnDescription.Columns.Add(new TableColumnDataGenerator<IColumn>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IColumn>.GetStringDataSimple(DelegateHelper.GetSortNameIndexColumn), Resources.NAME_COLUMN_CAPTION));
            List<IColumn> columnList = new List<IColumn>();
            
            // Copies the statistic's columns into a List so they can be passed to GenerateTable;
            // the foreach casts each element to IColumn.
            foreach (IColumn column in statistic.Columns)
            {
                columnList.Add(column);
            }
            
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, IColumn>.GenerateTable(generator, Context, columnList,
                                                                                          columnDescription);
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Statistics Structure and Age");
            // Loads the structure and age data for this statistic using the current options, and
            // writes it below as a one-object property table.
            IndexStatistics indexStats = Database.LoadIndexStatistics(statistic, generator.Options);
            TableDescription<IDatabaseContext<IDatabaseDatasource>, IndexStatistics> indexDescription =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>();
            indexDescription.ShowCount = false;
            indexDescription.OnEmptyList = string.Empty;
            indexDescription.ObjectNameForCounter = "column(s)";
            // Each column pulls one string value from IndexStatistics through a DelegateHelper
            // accessor, such as the update time, key length, density, row counts and distribution
            // steps.
            indexDescription.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatUpdated), "Updated"));
            indexDescription.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatAverageKeyLength), "Average key length"));
            indexDescription.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatDensity), "Density"));
            indexDescription.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatRowsInTable), "Rows in the table"));
            indexDescription.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatRowsSampledForStatisticsData), "Rows sampled for statistics data"));
            indexDescription.Columns.Add(new TableColumnDataGenerator<IndexStatistics>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GetStringDataSimple(DelegateHelper.GetIndexStatDistributionSteps), "Distribution steps"));
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, IndexStatistics>.GeneratePropertyTable(
                generator, Context, indexStats, indexDescription);
            // The extended properties and the script are written after all three tables, at the
            // end of the section.
            GenerateExtendedProperties(generator, statistic);
            GenerateSqlScript(generator, statistic);
        }
    }
}
