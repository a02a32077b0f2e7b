// Stand-in for DevExpress grid views' PDF, XLSX and DOCX exports: the visible columns and rows as a text table (PDF), a
// worksheet (XLSX) or a document table (DOCX); PrintInitialize lets the owner set the page orientation first, and the
// print options' page header heads the PDF and DOCX.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base
{
    public class PrintInitializeEventArgs : EventArgs
    {
        public PrintInitializeEventArgs(object printingSystem) { PrintingSystem = printingSystem; }
        public object PrintingSystem { get; }
    }

    public delegate void PrintInitializeEventHandler(object sender, PrintInitializeEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsPrint
    {
        public string RtfPageHeader { get; set; }
        public string RtfPageFooter { get; set; }
        public string RtfReportHeader { get; set; }
        public bool PrintSelectedRowsOnly { get; set; }
        public bool ExpandAllDetails { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
    }

    public partial class GridView
    {
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public event PrintInitializeEventHandler PrintInitialize;

        private List<List<string>> ExportTable(out bool landscape)
        {
            var printingSystem = new PrintingSystemBase();
            PrintInitialize?.Invoke(this, new PrintInitializeEventArgs(printingSystem));
            landscape = printingSystem.PageSettings.Landscape;
            List<GridColumn> columns = ExportColumns();
            var table = new List<List<string>> { columns.Select(c => c.Caption ?? c.FieldName).ToList() };
            foreach (int row in ExportRows())
                table.Add(columns.Select(c => GetRowCellDisplayText(row, c) ?? string.Empty).ToList());
            return table;
        }

        private List<string> HeaderLines() =>
            string.IsNullOrEmpty(OptionsPrint.RtfPageHeader) ? new List<string>() : OptionsPrint.RtfPageHeader.Replace("\r", "").Split('\n').ToList();

        public void ExportToPdf(string fileName)
        {
            bool landscape;
            List<string> lines = HeaderLines();
            lines.AddRange(ExportTable(out landscape).Select(r => string.Join(" | ", r)));
            int width = landscape ? 842 : 595, height = landscape ? 595 : 842, perPage = (height - 72) / 11;
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var kids = new List<string>();
            for (int i = 0; i < Math.Max(1, lines.Count); i += perPage)
            {
                var content = new StringBuilder("BT /F1 9 Tf 11 TL 36 " + (height - 36) + " Td ");
                foreach (string line in lines.Skip(i).Take(perPage))
                    content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T* ");
                content.Append("ET");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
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
            File.WriteAllText(fileName, pdf.ToString(), Encoding.ASCII);
        }

        public void ExportToXlsx(string fileName)
        {
            bool landscape;
            List<List<string>> table = ExportTable(out landscape);
            var sheet = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < table.Count; r++)
            {
                sheet.Append("<row r=\"" + (r + 1) + "\">");
                foreach (string cell in table[r])
                    sheet.Append("<c t=\"inlineStr\"><is><t>" + SecurityElement.Escape(cell) + "</t></is></c>");
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData><pageSetup orientation=\"" + (landscape ? "landscape" : "portrait") + "\"/></worksheet>");
            WritePackage(fileName, new Dictionary<string, string>
            {
                ["[Content_Types].xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
                ["_rels/.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
                ["xl/workbook.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                ["xl/_rels/workbook.xml.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
                ["xl/worksheets/sheet1.xml"] = sheet.ToString(),
            });
        }

        public void ExportToDocx(string fileName)
        {
            bool landscape;
            List<List<string>> table = ExportTable(out landscape);
            var body = new StringBuilder();
            foreach (string line in HeaderLines())
                body.Append("<w:p><w:r><w:t xml:space=\"preserve\">" + SecurityElement.Escape(line) + "</w:t></w:r></w:p>");
            body.Append("<w:tbl><w:tblPr><w:tblBorders><w:top w:val=\"single\"/><w:left w:val=\"single\"/><w:bottom w:val=\"single\"/><w:right w:val=\"single\"/><w:insideH w:val=\"single\"/><w:insideV w:val=\"single\"/></w:tblBorders></w:tblPr>");
            foreach (List<string> row in table)
            {
                body.Append("<w:tr>");
                foreach (string cell in row)
                    body.Append("<w:tc><w:p><w:r><w:t xml:space=\"preserve\">" + SecurityElement.Escape(cell) + "</w:t></w:r></w:p></w:tc>");
                body.Append("</w:tr>");
            }
            body.Append("</w:tbl><w:p/>");
            body.Append(landscape ? "<w:sectPr><w:pgSz w:w=\"16838\" w:h=\"11906\" w:orient=\"landscape\"/></w:sectPr>" : "<w:sectPr><w:pgSz w:w=\"11906\" w:h=\"16838\"/></w:sectPr>");
            WritePackage(fileName, new Dictionary<string, string>
            {
                ["[Content_Types].xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>",
                ["_rels/.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>",
                ["word/document.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + body + "</w:body></w:document>",
            });
        }

        private static void WritePackage(string fileName, Dictionary<string, string> parts)
        {
            using (var file = File.Create(fileName))
            using (var zip = new ZipArchive(file, ZipArchiveMode.Create))
            {
                foreach (var part in parts)
                    using (var writer = new StreamWriter(zip.CreateEntry(part.Key).Open(), new UTF8Encoding(false)))
                        writer.Write(part.Value);
            }
        }
    }
}
