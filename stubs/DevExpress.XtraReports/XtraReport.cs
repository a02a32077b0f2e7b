// Stand-in for the DevExpress XtraReports library: a report is its data source laid out as sections (one per data item: its
// plain fields, then one table per list it holds), exported as real CSV, HTML, Excel XML, PDF and image files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public Type Type { get; set; } = typeof(string);
        public bool Visible { get; set; } = true;
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);

        public void AddRange(Parameter[] parameters) { foreach (Parameter p in parameters) Add(p); }
    }
}

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport : Component
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string DisplayName { get; set; }
        public string Name { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public bool RequestParameters { get; set; }
        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystemBase();

        public void CreateDocument() { }
        public void CreateDocument(bool buildPagesInBackground) { }

        /// <summary>The report's sections: one per item of the data source.</summary>
        public IList<ReportSection> GetSections()
        {
            var sections = new List<ReportSection>();
            IEnumerable items = DataSource is IEnumerable list && !(DataSource is string) ? list : new[] { DataSource };
            foreach (object item in items)
            {
                if (item != null)
                    sections.Add(ReportSection.From(item));
            }
            return sections;
        }

        private string Title => DisplayName ?? Name ?? GetType().Name;

        public void ExportToCsv(string path)
        {
            var csv = new StringBuilder();
            foreach (ReportSection section in GetSections())
            {
                foreach (KeyValuePair<string, string> field in section.Fields)
                    csv.AppendLine(Csv(field.Key) + "," + Csv(field.Value));
                foreach (ReportTable table in section.Tables)
                {
                    csv.AppendLine(Csv(table.Name));
                    csv.AppendLine(string.Join(",", table.Columns.Select(Csv)));
                    foreach (string[] row in table.Rows)
                        csv.AppendLine(string.Join(",", row.Select(Csv)));
                }
            }
            File.WriteAllText(path, csv.ToString(), Encoding.UTF8);
        }

        public void ExportToHtml(string path) { ExportToHtml(path, new HtmlExportOptions()); }

        public void ExportToHtml(string path, HtmlExportOptions options)
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html><html><head><meta charset=\"" + options.CharacterSet + "\"><title>" + WebUtility.HtmlEncode(options.Title) + "</title></head><body>");
            foreach (ReportSection section in GetSections())
            {
                html.Append("<table border=\"1\">");
                foreach (KeyValuePair<string, string> field in section.Fields)
                    html.Append("<tr><th>" + WebUtility.HtmlEncode(field.Key) + "</th><td>" + WebUtility.HtmlEncode(field.Value) + "</td></tr>");
                html.Append("</table>");
                foreach (ReportTable table in section.Tables)
                {
                    html.Append("<h3>" + WebUtility.HtmlEncode(table.Name) + "</h3><table border=\"1\"><tr>");
                    html.Append(string.Concat(table.Columns.Select(c => "<th>" + WebUtility.HtmlEncode(c) + "</th>")) + "</tr>");
                    foreach (string[] row in table.Rows)
                        html.Append("<tr>" + string.Concat(row.Select(c => "<td>" + WebUtility.HtmlEncode(c) + "</td>")) + "</tr>");
                    html.Append("</table>");
                }
            }
            html.Append("</body></html>");
            File.WriteAllText(path, html.ToString(), Encoding.GetEncoding(options.CharacterSet));
        }

        /// <summary>An Excel XML workbook, one row per field and table row.</summary>
        public void ExportToXls(string path)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\"?><?mso-application progid=\"Excel.Sheet\"?>");
            xml.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Sheet1\"><Table>");
            Action<IEnumerable<string>> row = cells => xml.Append("<Row>" + string.Concat(cells.Select(c => "<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(c) + "</Data></Cell>")) + "</Row>");
            foreach (ReportSection section in GetSections())
            {
                foreach (KeyValuePair<string, string> field in section.Fields)
                    row(new[] { field.Key, field.Value });
                foreach (ReportTable table in section.Tables)
                {
                    row(new[] { table.Name });
                    row(table.Columns);
                    foreach (string[] cells in table.Rows)
                        row(cells);
                }
            }
            xml.Append("</Table></Worksheet></Workbook>");
            File.WriteAllText(path, xml.ToString(), Encoding.UTF8);
        }

        public void ExportToXlsx(string path) { ExportToXls(path); }

        public void ExportToImage(string path)
        {
            List<string> lines = TextLines();
            using (var font = new Font(FontFamily.GenericMonospace, 9))
            using (var bitmap = new Bitmap(800, Math.Max(100, 20 + lines.Count * 16)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    for (int i = 0; i < lines.Count; i++)
                        g.DrawString(lines[i], font, Brushes.Black, 10, 10 + i * 16);
                }
                string ext = Path.GetExtension(path).ToLowerInvariant();
                bitmap.Save(path, ext == ".png" ? ImageFormat.Png : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Jpeg);
            }
        }

        /// <summary>A PDF of the report's text lines (Courier, 60 lines a page).</summary>
        public void ExportToPdf(string path)
        {
            List<string> lines = TextLines();
            var pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(1, lines.Count); i += 60)
                pages.Add(lines.Skip(i).Take(60).ToList());
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var kids = new List<string>();
            foreach (List<string> page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td ");
                foreach (string line in page)
                    content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T* ");
                content.Append("ET");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count) + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }

        private List<string> TextLines()
        {
            var lines = new List<string> { Title, "" };
            foreach (ReportSection section in GetSections())
            {
                lines.AddRange(section.Fields.Select(f => f.Key + ": " + f.Value));
                foreach (ReportTable table in section.Tables)
                {
                    lines.Add("");
                    lines.Add(table.Name);
                    lines.Add(string.Join(" | ", table.Columns));
                    lines.AddRange(table.Rows.Select(r => string.Join(" | ", r)));
                }
                lines.Add("");
            }
            return lines;
        }

        private static string Csv(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        public void ShowPreview() { new ReportPrintTool(this).ShowPreview(); }
        public DialogResult ShowPreviewDialog() { return new ReportPrintTool(this).ShowPreviewDialog(); }
    }

    /// <summary>One data item of a report: its plain fields, and a table for each list it holds.</summary>
    public class ReportSection
    {
        public List<KeyValuePair<string, string>> Fields { get; } = new List<KeyValuePair<string, string>>();
        public List<ReportTable> Tables { get; } = new List<ReportTable>();

        internal static bool IsPlain(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        internal static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }

        public static ReportSection From(object item)
        {
            var section = new ReportSection();
            if (IsPlain(item.GetType()))
            {
                section.Fields.Add(new KeyValuePair<string, string>("Value", Text(item)));
                return section;
            }
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
            {
                object value = property.GetValue(item);
                if (IsPlain(property.PropertyType))
                    section.Fields.Add(new KeyValuePair<string, string>(property.Name, Text(value)));
                else if (value is IEnumerable rows)
                    section.Tables.Add(ReportTable.From(property.Name, rows));
            }
            return section;
        }
    }

    /// <summary>A list held by a data item: its elements' plain properties as columns.</summary>
    public class ReportTable
    {
        public string Name { get; set; }
        public List<string> Columns { get; } = new List<string>();
        public List<string[]> Rows { get; } = new List<string[]>();

        public static ReportTable From(string name, IEnumerable rows)
        {
            var table = new ReportTable { Name = name };
            List<PropertyInfo> columns = null;
            foreach (object row in rows)
            {
                if (row == null)
                    continue;
                if (ReportSection.IsPlain(row.GetType()))
                {
                    if (table.Columns.Count == 0)
                        table.Columns.Add("Value");
                    table.Rows.Add(new[] { ReportSection.Text(row) });
                    continue;
                }
                if (columns == null)
                {
                    columns = row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && ReportSection.IsPlain(p.PropertyType)).ToList();
                    table.Columns.AddRange(columns.Select(c => c.Name));
                }
                table.Rows.Add(columns.Select(c => ReportSection.Text(c.GetValue(row))).ToArray());
            }
            return table;
        }
    }

    /// <summary>Shows a report: a window listing its sections; printing goes to the system print dialog.</summary>
    public partial class ReportPrintTool : IDisposable
    {
        private readonly XtraReport m_report;

        public ReportPrintTool(XtraReport report)
        {
            m_report = report;
        }

        public bool? PrintDialog() { return PrintDialog(null); }

        public bool? PrintDialog(IWin32Window owner)
        {
            using (var dialog = new System.Windows.Forms.PrintDialog { UseEXDialog = true })
                return dialog.ShowDialog(owner) == DialogResult.OK;
        }

        public void ShowPreview() { CreatePreview().Show(); }

        public DialogResult ShowPreviewDialog() { using (Form form = CreatePreview()) return form.ShowDialog(); }

        private Form CreatePreview()
        {
            var form = new Form { Text = m_report.DisplayName ?? m_report.GetType().Name, Width = 800, Height = 600 };
            string file = Path.GetTempFileName();
            m_report.ExportToHtml(file);
            var browser = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = File.ReadAllText(file) };
            File.Delete(file);
            form.Controls.Add(browser);
            return form;
        }

        public void Dispose() { }
    }
}
