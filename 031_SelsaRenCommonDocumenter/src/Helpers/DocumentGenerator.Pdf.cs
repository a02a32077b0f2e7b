using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HtmlAgilityPack;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// The PDF file of the Word run (on PDFsharp): the page's headings and paragraphs as text
    /// and its tables as grids of cell texts (one equal column per cell, lines wrapped, a row going on over the next
    /// page where it does not fit), on the chosen page size, orientation and margins (in points). Pictures, links and
    /// colours are not carried over.
    /// </summary>
    internal partial class DocumentGenerator
    {
        private const double PdfCellPadding = 2;

        private PdfDocument m_pdf;
        private XGraphics m_pdfGraphics;
        private double m_pdfY;

        public void SaveAsPdf()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            var page = new HtmlDocument();
            page.LoadHtml(ToHtml());
            using (m_pdf = new PdfDocument())
            {
                // uncompressed: the streams PDFsharp compresses under Mono carry a wrong zlib check sum
                m_pdf.Options.NoCompression = true;
                m_pdf.Options.CompressContentStreams = false;
                NewPdfPage();
                WritePdfBlocks(page.DocumentNode.SelectSingleNode("//body") ?? page.DocumentNode);
                m_pdfGraphics.Dispose();
                m_pdf.Save(m_wordFilePath);
            }
            m_pdf = null;
            m_pdfGraphics = null;
        }

        /// <summary>
        /// Writes the headings, paragraphs and tables below the node in their order; text outside them becomes a paragraph.
        /// </summary>
        private void WritePdfBlocks(HtmlNode parent)
        {
            foreach (HtmlNode node in parent.ChildNodes)
            {
                switch (node.Name)
                {
                    case "table":
                        WritePdfTable(node);
                        break;
                    case "h1":
                        WritePdfParagraph(node.InnerText, new XFont("Verdana", 16, XFontStyleEx.Bold));
                        break;
                    case "h2":
                        WritePdfParagraph(node.InnerText, new XFont("Verdana", 13, XFontStyleEx.Bold));
                        break;
                    case "h3":
                        WritePdfParagraph(node.InnerText, new XFont("Verdana", 11, XFontStyleEx.Bold));
                        break;
                    default:
                        if (node.Descendants().Any(d => d.Name == "table" || d.Name == "h1" || d.Name == "h2" || d.Name == "h3"))
                            WritePdfBlocks(node);
                        else
                            WritePdfParagraph(node.InnerText, new XFont("Verdana", 9));
                        break;
                }
            }
        }

        private void WritePdfParagraph(string html, XFont font)
        {
            string text = HtmlEntity.DeEntitize(html ?? string.Empty).Trim();
            if (text.Length == 0)
                return;
            double lineHeight = font.GetHeight();
            foreach (string line in WrapPdfText(text, font, PdfContentWidth))
            {
                if (m_pdfY + lineHeight > PdfBottom)
                    NewPdfPage();
                m_pdfGraphics.DrawString(line, font, XBrushes.Black, new XPoint(LeftMargin, m_pdfY), XStringFormats.TopLeft);
                m_pdfY += lineHeight;
            }
            m_pdfY += lineHeight / 2;
        }

        private void WritePdfTable(HtmlNode table)
        {
            List<List<HtmlNode>> rows = table.Descendants("tr").Where(r => r.Ancestors("table").First() == table)
                .Select(r => r.ChildNodes.Where(c => c.Name == "td" || c.Name == "th").ToList()).Where(r => r.Count > 0).ToList();
            if (rows.Count == 0)
                return;
            double columnWidth = PdfContentWidth / rows.Max(r => r.Count);
            foreach (List<HtmlNode> row in rows)
            {
                var cells = row.Select(cell =>
                {
                    var font = new XFont("Verdana", 8, cell.Name == "th" ? XFontStyleEx.Bold : XFontStyleEx.Regular);
                    string text = HtmlEntity.DeEntitize(string.Join("\n", cell.SelectNodes(".//text()")?.Select(t => t.InnerText) ?? new string[0])).Trim();
                    return new { Font = font, Lines = WrapPdfText(text, font, columnWidth - 2 * PdfCellPadding) };
                }).ToList();
                double lineHeight = cells[0].Font.GetHeight();
                int lineCount = Math.Max(1, cells.Max(c => c.Lines.Count));
                for (int first = 0; first < lineCount;)
                {
                    if (m_pdfY + lineHeight + 2 * PdfCellPadding > PdfBottom)
                        NewPdfPage();
                    int count = Math.Min(lineCount - first, Math.Max(1, (int)((PdfBottom - m_pdfY - 2 * PdfCellPadding) / lineHeight)));
                    double height = count * lineHeight + 2 * PdfCellPadding;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        double x = LeftMargin + i * columnWidth;
                        m_pdfGraphics.DrawRectangle(XPens.Gray, x, m_pdfY, columnWidth, height);
                        for (int line = first; line < first + count && line < cells[i].Lines.Count; line++)
                            m_pdfGraphics.DrawString(cells[i].Lines[line], cells[i].Font, XBrushes.Black, new XPoint(x + PdfCellPadding, m_pdfY + PdfCellPadding + (line - first) * lineHeight), XStringFormats.TopLeft);
                    }
                    m_pdfY += height;
                    first += count;
                }
            }
            m_pdfY += 6;
        }

        /// <summary>
        /// The text's lines broken at spaces (or inside a word longer than the width) to fit the width.
        /// </summary>
        private List<string> WrapPdfText(string text, XFont font, double width)
        {
            var lines = new List<string>();
            foreach (string paragraph in text.Replace("\r", string.Empty).Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (m_pdfGraphics.MeasureString(candidate, font).Width <= width)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0)
                        lines.Add(line);
                    line = word;
                    while (line.Length > 1 && m_pdfGraphics.MeasureString(line, font).Width > width)
                    {
                        int fit = line.Length - 1;
                        while (fit > 1 && m_pdfGraphics.MeasureString(line.Substring(0, fit), font).Width > width)
                            fit--;
                        lines.Add(line.Substring(0, fit));
                        line = line.Substring(fit);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        private void NewPdfPage()
        {
            m_pdfGraphics?.Dispose();
            PdfPage page = m_pdf.AddPage();
            page.Size = PageSize == PageSize.A3 ? PdfSharp.PageSize.A3 : PageSize == PageSize.Letter ? PdfSharp.PageSize.Letter : PdfSharp.PageSize.A4;
            page.Orientation = PageOrientation == PageOrientation.Landscape ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
            m_pdfGraphics = XGraphics.FromPdfPage(page);
            m_pdfY = TopMargin;
        }

        private double PdfContentWidth => m_pdfGraphics.PageSize.Width - LeftMargin - RightMargin;

        private double PdfBottom => m_pdfGraphics.PageSize.Height - BottomMargin;

        /// <summary>
        /// Gives every font of the page from one TrueType file of the system (Verdana or Arial where Windows' fonts are,
        /// else DejaVu Sans or Liberation Sans), bold and italic simulated.
        /// </summary>
        private class SystemFontResolver : IFontResolver
        {
            private static readonly string[] s_candidates =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "verdana.ttf"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
                "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf",
            };

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo("Page", bold, italic);
            }

            public byte[] GetFont(string faceName)
            {
                string file = s_candidates.FirstOrDefault(File.Exists);
                if (file == null)
                    throw new FileNotFoundException("No TrueType font for the PDF file was found in the system's font folders.");
                return File.ReadAllBytes(file);
            }
        }
    }
}
