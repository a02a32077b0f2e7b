// Stand-in for DevExpress grid views' row access and exports: the bound rows as DataRows, written out as tab-delimited text, CSV or an HTML table.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>The DataRow behind a row handle, when the grid is bound to a DataView or DataTable.</summary>
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;

        public void ExportToText(Stream stream) => Write(stream, ExportText("\t", v => v));
        public void ExportToCsv(Stream stream) => Write(stream, ExportText(",", Quote));
        public void ExportToCsv(string fileName) { using (var fs = File.Create(fileName)) ExportToCsv(fs); }
        public void ExportToHtml(Stream stream) => Write(stream, ExportHtml());
        public void ExportToHtml(string fileName) { using (var fs = File.Create(fileName)) ExportToHtml(fs); }

        private List<GridColumn> ExportColumns() => Columns.Cast<GridColumn>().Where(c => c.Visible).ToList();

        private IEnumerable<int> ExportRows() =>
            Grid == null ? Enumerable.Empty<int>() : Grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && !r.IsNewRow).Select(r => r.Index);

        private string ExportText(string separator, Func<string, string> cell)
        {
            List<GridColumn> columns = ExportColumns();
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(separator, columns.Select(c => cell(c.Caption ?? c.FieldName))));
            foreach (int row in ExportRows())
                sb.AppendLine(string.Join(separator, columns.Select(c => cell(GetRowCellDisplayText(row, c)))));
            return sb.ToString();
        }

        private string ExportHtml()
        {
            List<GridColumn> columns = ExportColumns();
            var sb = new StringBuilder("<html><body><table border=\"1\">\r\n<tr>");
            foreach (GridColumn c in columns)
                sb.Append("<th>").Append(WebUtility.HtmlEncode(c.Caption ?? c.FieldName)).Append("</th>");
            sb.Append("</tr>\r\n");
            foreach (int row in ExportRows())
            {
                sb.Append("<tr>");
                foreach (GridColumn c in columns)
                    sb.Append("<td>").Append(WebUtility.HtmlEncode(GetRowCellDisplayText(row, c))).Append("</td>");
                sb.Append("</tr>\r\n");
            }
            return sb.Append("</table></body></html>").ToString();
        }

        private static string Quote(string value) =>
            value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
