using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using SelsaRen.Common.Documenter.Internal.Options;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// The output writer the generators write a document through: styled paragraphs, tables,
    /// hyperlinks, bookmarks and raw HTML, kept as one HTML page that Save writes to a file.
    /// Write adds to the current paragraph and WriteLine ends it; inside a table, text goes to the
    /// cell InsertCell opened last. SetStyle picks the style of what follows, SaveStyle and
    /// RestoreStyle keep and bring back the style and font.
    /// </summary>
    internal partial class DocumentGenerator
    {
        /// <summary>
        /// The font the following text is written in; a set Color is written around the text.
        /// </summary>
        internal class DocumentFont
        {
            public string Name { get; set; } = "Verdana";

            public double Size { get; set; } = 10;

            public Color Color { get; set; } = Color.Empty;

            internal DocumentFont Clone()
            {
                return (DocumentFont)MemberwiseClone();
            }
        }

        private readonly StringBuilder m_body = new StringBuilder();
        private readonly StringBuilder m_paragraph = new StringBuilder();
        private readonly Stack<KeyValuePair<StyleTypes, DocumentFont>> m_savedStyles = new Stack<KeyValuePair<StyleTypes, DocumentFont>>();
        private readonly Stack<string> m_bookmarks = new Stack<string>();
        private readonly Stack<TableState> m_tables = new Stack<TableState>();
        private StyleTypes m_style = StyleTypes.Body;

        private class TableState
        {
            internal bool RowOpen;
            internal string CellTag;
            internal int Start;
        }

        internal DocumentGenerator(DocOptions options)
        {
            Options = options;
            CurrentFont = new DocumentFont();
        }

        /// <summary>
        /// Folder for the files made on the way (images, graphs) before they are placed in the output.
        /// </summary>
        internal static string IntermediaryFolder { get; set; } = Path.GetTempPath();

        internal DocOptions Options { get; private set; }

        internal DocumentFont CurrentFont { get; private set; }

        internal string Title { get; set; }

        internal int FullProgress { get; private set; }

        internal string FullProgressText { get; private set; }

        internal int PartialProgress { get; private set; }

        internal int PartialProgressMax { get; private set; }

        internal string PartialProgressText { get; private set; }

        #region styles

        internal void SetStyle(StyleTypes style)
        {
            m_style = style;
        }

        internal void SaveStyle()
        {
            m_savedStyles.Push(new KeyValuePair<StyleTypes, DocumentFont>(m_style, CurrentFont.Clone()));
        }

        internal void RestoreStyle()
        {
            if (m_savedStyles.Count == 0)
                return;
            KeyValuePair<StyleTypes, DocumentFont> saved = m_savedStyles.Pop();
            m_style = saved.Key;
            CurrentFont = saved.Value;
        }

        #endregion

        #region text

        internal void Write(string text)
        {
            AppendText(Encode(text));
        }

        internal void Write(int value)
        {
            Write(value.ToString(CultureInfo.CurrentCulture));
        }

        internal void Write(object value)
        {
            Write(Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty);
        }

        internal void WriteLine()
        {
            WriteLine(string.Empty);
        }

        internal void WriteLine(string text)
        {
            AppendText(Encode(text));
            if (InCell)
                m_paragraph.Append("<br/>");
            else
                FlushParagraph(true);
        }

        internal void InsertHtml(string html)
        {
            m_paragraph.Append(html);
        }

        internal void InsertHtmlExtProp(string html)
        {
            InsertHtml(html);
        }

        internal void InsertLineBreak()
        {
            m_paragraph.Append("<br/>");
        }

        internal void InsertHyperlink(string text)
        {
            AppendText(string.Format(CultureInfo.InvariantCulture, "<span class=\"{0}\">{1}</span>", StyleTypes.Hyperlink, Encode(text)));
        }

        internal void InsertHyperlink(string text, string link)
        {
            AppendText(string.Format(CultureInfo.InvariantCulture, "<a class=\"{0}\" href=\"{1}\">{2}</a>", StyleTypes.Hyperlink, Encode(link), Encode(text)));
        }

        /// <summary>
        /// Writes the picture of the type (a file of the page's Images folder, named after the type); None writes nothing.
        /// </summary>
        internal void InsertImage(ImageType imageType)
        {
            if (imageType == ImageType.None)
                return;
            m_paragraph.AppendFormat(CultureInfo.InvariantCulture, "<img src=\"Images/{0}.gif\" alt=\"{0}\"/>", imageType);
        }

        /// <summary>
        /// Writes a picture given as a bitmap (a Tableau view's or workbook's preview), kept inside the page as PNG data;
        /// none writes nothing.
        /// </summary>
        internal void InsertSimpleImage(Image image)
        {
            if (image == null)
                return;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                m_paragraph.AppendFormat(CultureInfo.InvariantCulture, "<img src=\"data:image/png;base64,{0}\"/>", Convert.ToBase64String(stream.ToArray()));
            }
        }

        /// <summary>
        /// Writes the picture of an image file stretched to the page's width, kept inside the page as PNG data (the callers
        /// delete the file right after).
        /// </summary>
        internal void InsertImageWithStretch(string fileName)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Image image = Image.FromFile(fileName))
                    image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                m_paragraph.AppendFormat(CultureInfo.InvariantCulture, "<img style=\"width: 100%\" src=\"data:image/png;base64,{0}\"/>", Convert.ToBase64String(stream.ToArray()));
            }
        }

        internal void StartBookmark(string name)
        {
            m_bookmarks.Push(name);
            m_paragraph.AppendFormat(CultureInfo.InvariantCulture, "<a name=\"{0}\"></a>", Encode(name));
        }

        internal void EndBookmark()
        {
            if (m_bookmarks.Count > 0)
                m_bookmarks.Pop();
        }

        #endregion

        #region tables

        internal void StartTable(WidthDescription[] columns, WidthDescription tableWidth)
        {
            FlushParagraph(false);
            FlushCellText();
            int start = m_body.Length;
            m_body.AppendFormat(CultureInfo.InvariantCulture, "<table class=\"{0}\"{1}>", m_style, WidthAttribute(tableWidth));
            if (columns != null)
            {
                foreach (WidthDescription column in columns)
                    m_body.AppendFormat(CultureInfo.InvariantCulture, "<col{0}/>", WidthAttribute(column));
            }
            m_tables.Push(new TableState { Start = start });
        }

        internal void InsertCell()
        {
            if (m_tables.Count == 0)
                return;
            TableState table = m_tables.Peek();
            if (table.Start >= 0)
            {
                // what was written after StartTable and before the table's first cell (a heading) stands above the table
                m_body.Insert(table.Start, m_paragraph.ToString());
                m_paragraph.Length = 0;
                table.Start = -1;
            }
            CloseCell(table);
            if (!table.RowOpen)
            {
                m_body.Append("<tr>");
                table.RowOpen = true;
            }
            table.CellTag = m_style == StyleTypes.TableCaption ? "th" : "td";
            m_body.AppendFormat(CultureInfo.InvariantCulture, "<{0} class=\"{1}\">", table.CellTag, m_style);
        }

        internal void InsertCell(string text)
        {
            InsertCell();
            Write(text);
        }

        internal void EndRow()
        {
            if (m_tables.Count == 0)
                return;
            TableState table = m_tables.Peek();
            CloseCell(table);
            if (table.RowOpen)
            {
                m_body.Append("</tr>");
                table.RowOpen = false;
            }
        }

        internal void EndTable()
        {
            if (m_tables.Count == 0)
                return;
            EndRow();
            m_tables.Pop();
            m_body.Append("</table>");
        }

        #endregion

        #region progress

        internal void SetFullProgressInc()
        {
            FullProgress++;
        }

        internal void SetFullProgressText(string format, params object[] args)
        {
            FullProgressText = args == null || args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
        }

        internal void SetPartialProgressInc()
        {
            PartialProgress++;
        }

        internal void SetPartialProgressMax(int max)
        {
            PartialProgressMax = max;
            PartialProgress = 0;
        }

        internal void SetPartialProgressText(string format, params object[] args)
        {
            PartialProgressText = args == null || args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
        }

        #endregion

        #region output

        /// <summary>
        /// The whole page written so far; tables and a paragraph left open are closed first.
        /// </summary>
        internal string ToHtml()
        {
            while (m_tables.Count > 0)
                EndTable();
            FlushParagraph(false);
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"/>");
            html.AppendFormat(CultureInfo.InvariantCulture, "<title>{0}</title>", Encode(Title ?? Options?.DocTitleTemplate ?? string.Empty));
            html.Append("</head><body>\r\n");
            html.Append(m_body);
            html.Append("\r\n</body></html>\r\n");
            return html.ToString();
        }

        internal void Save(string fileName)
        {
            File.WriteAllText(fileName, ToHtml(), Encoding.UTF8);
        }

        #endregion

        private bool InCell
        {
            get { return m_tables.Count > 0 && m_tables.Peek().CellTag != null; }
        }

        private void AppendText(string html)
        {
            if (CurrentFont.Color.IsEmpty)
                m_paragraph.Append(html);
            else
                m_paragraph.AppendFormat(CultureInfo.InvariantCulture, "<span style=\"color:{0}\">{1}</span>", ColorTranslator.ToHtml(CurrentFont.Color), html);
        }

        private void CloseCell(TableState table)
        {
            if (table.CellTag == null)
                return;
            FlushCellText();
            m_body.AppendFormat(CultureInfo.InvariantCulture, "</{0}>", table.CellTag);
            table.CellTag = null;
        }

        private void FlushCellText()
        {
            m_body.Append(m_paragraph);
            m_paragraph.Length = 0;
        }

        /// <summary>
        /// Ends the paragraph outside tables: headers become h1-h3, everything else a p of its style.
        /// </summary>
        private void FlushParagraph(bool evenIfEmpty)
        {
            if (InCell)
                return;
            if (m_paragraph.Length == 0 && !evenIfEmpty)
                return;
            string tag;
            switch (m_style)
            {
                case StyleTypes.Header:
                    tag = "h1";
                    break;
                case StyleTypes.SecondaryHeader:
                    tag = "h2";
                    break;
                case StyleTypes.Section:
                    tag = "h3";
                    break;
                default:
                    tag = "p";
                    break;
            }
            m_body.AppendFormat(CultureInfo.InvariantCulture, "<{0} class=\"{1}\">{2}</{0}>\r\n", tag, m_style, m_paragraph);
            m_paragraph.Length = 0;
        }

        private static string WidthAttribute(WidthDescription width)
        {
            if (width == null)
                return string.Empty;
            return string.Format(CultureInfo.InvariantCulture, " width=\"{0}{1}\"", width.Width, width.Percent ? "%" : string.Empty);
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
