using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// The options' preview: shows a script, or a new script with the lines that differ from the
    /// previous one marked. 163's DifferenceViewerUI (SelsaRen.Common.MergeDiff.UI.Controls) is
    /// another version with other members.
    /// </summary>
    public class DifferenceViewerUI : UserControl
    {
        private static readonly Color s_changedLineColor = Color.FromArgb(255, 255, 200);
        private readonly RichTextBox m_text = new RichTextBox();
        private string m_customLanguageFontName;
        private float? m_customLanguageFontSize;

        public DifferenceViewerUI()
        {
            m_text.Dock = DockStyle.Fill;
            m_text.WordWrap = false;
            m_text.BorderStyle = BorderStyle.None;
            m_text.Font = new Font(FontFamily.GenericMonospace, 9F);
            m_text.MouseEnter += (sender, e) => OnMouseEnter(e);
            Controls.Add(m_text);
        }

        public string CurrentText
        {
            get { return m_text.Text; }
        }

        public bool IsReadOnly
        {
            get { return m_text.ReadOnly; }
            set { m_text.ReadOnly = value; }
        }

        public string Language { get; set; }

        public string CustomLanguageFontName
        {
            get { return m_customLanguageFontName; }
            set
            {
                m_customLanguageFontName = value;
                ApplyFont();
            }
        }

        public float? CustomLanguageFontSize
        {
            get { return m_customLanguageFontSize; }
            set
            {
                m_customLanguageFontSize = value;
                ApplyFont();
            }
        }

        public int IndentWidth { get; set; }

        public int TabSize { get; set; }

        public bool UseTabs { get; set; }

        public bool ShowIndentLines { get; set; }

        public bool HighlightLineWithChanges { get; set; }

        public bool HandleInputLineCollectionChange { get; set; }

        public object CurrentDiffRange { get; set; }

        public int CurrentLineNumber { get; set; }

        public int FirstVisibleLineIndex { get; set; }

        public int RealLineCount { get; set; }

        public object NewArrowButton { get; set; }

        public float ZoomFactor
        {
            get { return m_text.ZoomFactor; }
            set
            {
                if (value > 0)
                    m_text.ZoomFactor = value;
            }
        }

        public void ShowText(string text)
        {
            m_text.Text = text ?? string.Empty;
            RealLineCount = m_text.Lines.Length;
        }

        /// <summary>
        /// Shows the new text and marks each of its lines that does not stand at the same place in
        /// the old text.
        /// </summary>
        public void ShowDifferences(string oldText, string newText)
        {
            ShowText(newText);
            string[] oldLines = (oldText ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            string[] newLines = m_text.Lines;
            for (int i = 0; i < newLines.Length; i++)
            {
                if (i < oldLines.Length && oldLines[i] == newLines[i])
                    continue;

                m_text.Select(m_text.GetFirstCharIndexFromLine(i), newLines[i].Length);
                m_text.SelectionBackColor = s_changedLineColor;
            }
            m_text.Select(0, 0);
        }

        private void ApplyFont()
        {
            if (!string.IsNullOrEmpty(m_customLanguageFontName))
                m_text.Font = new Font(m_customLanguageFontName, m_customLanguageFontSize ?? m_text.Font.Size);
        }
    }
}
