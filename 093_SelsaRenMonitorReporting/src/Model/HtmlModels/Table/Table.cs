/*
 * Report table filled either from static rows in its node or from a data source query. The
 * constructor resolves the title, keeps a query only when there are no static rows, and fills
 * static cells at once. HtmlContext later calls ExecuteQuery, which skips tables already filled;
 * otherwise it fetches rows whose first row is the header. ToHtml writes a placeholder div, and
 * ToScript calls a script renderer named after the table type with the id, name and JSON data.
 */
using SelsaRen.Monitor.Reporting.Helper;
using static SelsaRen.Monitor.Reporting.InputOutput.ReportGenerator;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Reporting.Expressions;


namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Table
{
    public class Table : ReportItem
    {
        public Types.XmlTypes.TableType Type { get; set; }
        public TableData TableRecords { get; set; }

        public Table(TableNode tableNode, ReportParameters reportParams)
        {
            Type = tableNode.Type;
            // A missing source list, or an empty first GUID, makes this a template, which changes
            // both the title and the query placeholders.
            IsTemplate = tableNode.Sources.IsNullOrEmpty() || tableNode.Sources.FirstOrDefault() == Guid.Empty;
            Name = ResolveTableCategoricalName(tableNode, reportParams);

            Query = tableNode.Children.IsNullOrEmpty() ? GetItemQuery(tableNode) : null;
            // This must be set before ComputeCellValues, which reads ReportParams.Parameters for
            // each cell.
            ReportParams = reportParams;
            ComputeCellValues(tableNode);
        }

        public override string ToHtml()
        {
            if (!HasData) { return NoDataItem(); }
            return "<div class=\"report-item-container\"><div id=\"" + Id + "\"></div></div>";
        }

        public override string ToScript()
        {
            if (!HasData) { return string.Empty; }

            return EnumHelper.GetEnumDescription(Type) + ".generateHTML" + "('" + Id + "', '" + Name + "', " + TableRecords.ToJson() + ");";
        }

        public void ComputeCellValues(TableNode table)
        {
            if (table.Children.IsNullOrEmpty()) { return; }

            int nrows = table.Children.Count;
            // The column count comes from the first row. TableNode.Validate requires every row to
            // match it.
            int ncols = table.Children[0].Children.Count;

            List<object[]> records = new List<object[]>(nrows);
            for (int i = 0; i < nrows; i++)
            {
                object[] row = new object[ncols];
                for (int j = 0; j < ncols; j++)
                {
                    row[j] = PlainTextParameterHandler.EvalString(table.Children[i].Children[j].Value, ReportParams.Parameters);
                }
                records.Add(row);
            }
            // Static cells go through the same split, so their first row also becomes the header.
            GenerateTableRecords(records);
        }

        public override void ExecuteQuery()
        {
            if (TableRecords != null) { return; }
            try
            {
                Dictionary<string, object> queryParams;
                string finalQuery;
                DataSourceHelper.PrepareQuery(Query, ReportParams.Parameters, out queryParams, out finalQuery);
                List<object[]> records = DataSourceHelper.FetchData(finalQuery, queryParams, true);

                // A single record is only the header row, so fewer than two records means no data.
                if (records.IsNullOrEmpty() || records.Count <= 1)
                {
                    HasData = false;
                    return;
                }
                GenerateTableRecords(records);
                FilterHeaderFromCategorical();
                CheckRecordsForTSQL();
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the table then shows the no-data box instead of
                // breaking the report.
                Logger.Error("Failed to generate table report item: " + ex.Message);
                HasData = false;
            }
        }

        private void GenerateTableRecords(List<object[]> records)
        {
            TableRecords = new TableData
            {
                DataRecords = records.Skip(1).ToList(),
                HeaderRecords = records.FirstOrDefault()
            };
        }

        private void FilterHeaderFromCategorical()
        {
            // Keeps the text before the first '|'; for example, header "CPU|Server" becomes "CPU".
            var computedHeaders = TableRecords.HeaderRecords.Select(hr => hr.ToString().Split('|').FirstOrDefault()).ToArray();
            TableRecords.HeaderRecords = computedHeaders;
        }

        private void CheckRecordsForTSQL()
        {
            // Only a header exactly equal to T-SQL triggers highlighting. Each cell in that column
            // is replaced by the highlighter's output.
            int indexOfTSQL = TableRecords.HeaderRecords.Select(r => r.ToString()).ToList().IndexOf("T-SQL");
            if (indexOfTSQL == -1) { return; }

            foreach (var row in TableRecords.DataRecords)
            {
                row[indexOfTSQL] = GuduSqlParser.HighlighSyntax(row.ElementAt(indexOfTSQL).ToString());
            }
        }
    }

    public class TableData
    {
        public object[] HeaderRecords { get; set; }
        public List<object[]> DataRecords { get; set; } = new List<object[]>();
    }
}
