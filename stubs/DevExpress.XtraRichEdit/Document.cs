// Stand-in for DevExpress.XtraRichEdit.API.Native: the document of a RichEditControl, read and coloured through the WinForms RichTextBox under it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentPosition
    {
        private readonly int m_position;
        public DocumentPosition(int position) { m_position = position; }
        public int ToInt() { return m_position; }
    }

    public class DocumentRange
    {
        public DocumentRange(int start, int length) { Start = new DocumentPosition(start); Length = length; End = new DocumentPosition(start + length); }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length { get; }
    }

    public class SyntaxHighlightProperties
    {
        public Color? ForeColor { get; set; }
        public Color? BackColor { get; set; }
    }

    public class SyntaxHighlightToken
    {
        public SyntaxHighlightToken(int start, int length, SyntaxHighlightProperties properties)
        {
            Start = start;
            Length = length;
            Properties = properties;
        }
        public int Start { get; }
        public int Length { get; }
        public int End { get { return Start + Length; } }
        public SyntaxHighlightProperties Properties { get; }
    }

    public class CharacterProperties
    {
        private readonly RichTextBox m_box;
        private readonly DocumentRange m_range;
        private Color? m_rangeForeColor;
        internal CharacterProperties(RichTextBox box) { m_box = box; }
        /// <summary>Properties of a range's characters: a fore colour set here is applied by EndUpdateCharacters.</summary>
        internal CharacterProperties(RichTextBox box, DocumentRange range) { m_box = box; m_range = range; }
        internal DocumentRange Range { get { return m_range; } }
        public Color? ForeColor
        {
            get { return m_range == null ? m_box.ForeColor : m_rangeForeColor; }
            set { if (m_range != null) m_rangeForeColor = value; else if (value.HasValue) m_box.ForeColor = value.Value; }
        }
        public Color? BackColor { get { return m_box.BackColor; } set { if (value.HasValue) m_box.BackColor = value.Value; } }
        public string FontName { get { return m_box.Font.Name; } set { m_box.Font = new Font(value, m_box.Font.Size, m_box.Font.Style); } }
        public float? FontSize { get { return m_box.Font.Size; } set { if (value.HasValue) m_box.Font = new Font(m_box.Font.FontFamily, value.Value, m_box.Font.Style); } }
    }

    public class Paragraph
    {
        internal Paragraph(DocumentRange range) { Range = range; }
        public DocumentRange Range { get; }
    }

    /// <summary>The lines of the text box as paragraphs, each with its character range.</summary>
    public class ParagraphCollection
    {
        private readonly RichTextBox m_box;
        internal ParagraphCollection(RichTextBox box) { m_box = box; }

        /// <summary>One paragraph more than there are line breaks: an empty text has one.</summary>
        public int Count { get { return m_box.Text.Count(c => c == '\n') + 1; } }

        public Paragraph this[int index]
        {
            get
            {
                string text = m_box.Text;
                int start = 0;
                for (int i = 0; i < index; i++)
                    start = text.IndexOf('\n', start) + 1;
                int end = text.IndexOf('\n', start);
                if (end < 0)
                    end = text.Length;
                return new Paragraph(new DocumentRange(start, end - start));
            }
        }
    }

    public class ParagraphProperties
    {
        public Color? BackColor { get; set; }
    }

    public class SectionPage
    {
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class Section
    {
        public SectionPage Page { get; } = new SectionPage();
    }

    public class Document
    {
        private readonly RichTextBox m_box;
        private readonly List<Section> m_sections = new List<Section> { new Section() };

        public Document(RichTextBox box)
        {
            m_box = box;
            DefaultCharacterProperties = new CharacterProperties(box);
        }

        public DocumentRange Range { get { return new DocumentRange(0, m_box.TextLength); } }
        public bool IsEmpty { get { return m_box.TextLength == 0; } }

        /// <summary>The one paragraph style of the plain text box: its colour is the box's text colour.</summary>
        public IEnumerable<ParagraphStyle> ParagraphStyles { get { yield return new ParagraphStyle(m_box); } }
        public int Length { get { return m_box.TextLength; } }
        public DocumentRange Selection { get { return new DocumentRange(m_box.SelectionStart, m_box.SelectionLength); } }
        public CharacterProperties DefaultCharacterProperties { get; }
        public ParagraphProperties DefaultParagraphProperties { get; } = new ParagraphProperties();
        public IList<Section> Sections { get { return m_sections; } }
        public ParagraphCollection Paragraphs { get { return new ParagraphCollection(m_box); } }

        public void BeginUpdate() { }
        public void EndUpdate() { }

        /// <summary>Inserts the text at the position; gives the range it takes.</summary>
        public DocumentRange InsertText(DocumentPosition position, string text)
        {
            int at = position.ToInt();
            m_box.Select(at, 0);
            m_box.SelectedText = text;
            return new DocumentRange(at, text.Length);
        }

        public void AppendText(string text)
        {
            m_box.AppendText(text);
        }

        public void Delete(DocumentRange range)
        {
            m_box.Select(range.Start.ToInt(), range.Length);
            m_box.SelectedText = string.Empty;
        }

        public DocumentRange CreateRange(int start, int length)
        {
            return new DocumentRange(start, length);
        }

        /// <summary>Puts the text in place of the range's characters.</summary>
        public void Replace(DocumentRange range, string text)
        {
            m_box.Select(range.Start.ToInt(), range.Length);
            m_box.SelectedText = text;
        }

        public CharacterProperties BeginUpdateCharacters(DocumentRange range)
        {
            return new CharacterProperties(m_box, range);
        }

        public void EndUpdateCharacters(CharacterProperties properties)
        {
            int start = m_box.SelectionStart, length = m_box.SelectionLength;
            m_box.Select(properties.Range.Start.ToInt(), properties.Range.Length);
            if (properties.ForeColor.HasValue)
                m_box.SelectionColor = properties.ForeColor.Value;
            m_box.Select(start, length);
        }

        public DocumentPosition CaretPosition
        {
            get { return new DocumentPosition(m_box.SelectionStart); }
            set { m_box.SelectionStart = value.ToInt(); m_box.SelectionLength = 0; }
        }

        public string GetText(DocumentRange range)
        {
            return m_box.Text.Substring(range.Start.ToInt(), range.Length);
        }

        public DocumentRange[] FindAll(Regex regex)
        {
            return regex.Matches(m_box.Text).Cast<Match>().Where(m => m.Length > 0).Select(m => new DocumentRange(m.Index, m.Length)).ToArray();
        }

        /// <summary>Colours each token's text; the selection is kept.</summary>
        public void ApplySyntaxHighlight(List<SyntaxHighlightToken> tokens)
        {
            int start = m_box.SelectionStart, length = m_box.SelectionLength;
            foreach (SyntaxHighlightToken token in tokens)
            {
                if (token.Start < 0 || token.End > m_box.TextLength)
                    continue;
                m_box.Select(token.Start, token.Length);
                if (token.Properties?.ForeColor != null)
                    m_box.SelectionColor = token.Properties.ForeColor.Value;
                if (token.Properties?.BackColor != null)
                    m_box.SelectionBackColor = token.Properties.BackColor.Value;
            }
            m_box.Select(start, length);
        }
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    public interface ISyntaxHighlightService
    {
        void Execute();
        void ForceExecute();
    }
}

namespace DevExpress.Office.Utils
{
    public static class Units
    {
        /// <summary>Pixels to documents (1/300 inch).</summary>
        public static float PixelsToDocuments(float pixels, float dpi)
        {
            return pixels * 300f / dpi;
        }
    }
}
