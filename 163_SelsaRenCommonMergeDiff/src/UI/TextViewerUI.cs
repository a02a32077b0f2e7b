using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.Commands;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.MergeDiff.UI.Controls;
using SelsaRen.Common.MergeDiff.Utils;
using ScintillaNET;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// One side of the viewer: shows its input lines in an editor, marks each added, deleted, changed or padding line
    /// with a background marker in the colours of <see cref="DiffColorCollection"/>, marks the changed characters with
    /// an indicator and keeps the check boxes of the difference lines beside the text.
    /// </summary>
    public class TextViewerUI : UserControlBase
    {
        /// <summary>
        /// Marker of an added line.
        /// </summary>
        public const int MARKER_INSERT = 0;

        /// <summary>
        /// Marker of a deleted line.
        /// </summary>
        public const int MARKER_DELETE = 1;

        /// <summary>
        /// Marker of a changed line.
        /// </summary>
        public const int MARKER_UPDATE = 2;

        /// <summary>
        /// Marker of a padding line that stands for a line of the other side.
        /// </summary>
        public const int MARKER_NULL_LINE = 3;

        /// <summary>
        /// Marker of a merged line that the user changed.
        /// </summary>
        public const int MARKER_MODIFIED_BY_USER = 4;

        /// <summary>
        /// Indicator of the changed characters of a line.
        /// </summary>
        public const int INDICATOR_CHANGED_TEXT = 0;

        /// <summary>
        /// Line end of the editor's text.
        /// </summary>
        public const string EOL = "\r\n";

        public delegate void VerticalScrollChangedHandler(int value);

        private readonly List<TextViewerUI> m_boundTextViewers = new List<TextViewerUI>();
        private bool m_colorizeBackground = true;
        private int m_lastCurrentLine = -1;
        private int m_lastFirstVisibleLine = -1;
        private bool m_scrollingBoundViewers;
        private DelegateCommand m_copySelectedTextCommand;

        protected DevExpress.XtraEditors.PanelControl axMetroPanel1;
        protected DevExpress.XtraEditors.PanelControl pnlScintilla;

        public TextViewerUI()
        {
            InitializeComponent();

            ScintillaCtrl.UpdateUI += ScintillaCtrl_UpdateUI;
        }

        public event EventHandler CurrentLineChanged;

        public event EventHandler OnUpdatingLines;

        public event VerticalScrollChangedHandler VerticalScrollChanged;

        public event EventHandler ZoomFactorChanged;

        public Scintilla ScintillaCtrl { get; private set; }

        public DiffCheckBoxPanelUI CheckBoxPanel { get; private set; }

        public PanelSides PanelSide { get; set; }

        public List<ILineWrapper> InputLines { get; private set; } = new List<ILineWrapper>();

        public ObservableList<IMergeBlock> MergeBlocks { get; set; }

        public int RealLineCount { get; set; }

        /// <summary>
        /// While false, changes of the input lines are not shown again; the command that changes them shows them.
        /// </summary>
        public bool HandleInputLineCollectionChange { get; set; } = true;

        /// <summary>
        /// Number of lines of the text itself, padding lines left out.
        /// </summary>
        public int MaxRawLineNumber
        {
            get
            {
                var rawLines = InputLines.Where(l => l != null && !l.IsNullLine).ToList();
                return rawLines.Count == 0 ? 0 : rawLines.Max(l => l.RawIndex) + 1;
            }
        }

        public int CurrentLine
        {
            get { return ScintillaCtrl.CurrentLine; }
            set
            {
                if (value < 0 || value >= ScintillaCtrl.Lines.Count)
                    return;
                ScintillaCtrl.GotoPosition(ScintillaCtrl.Lines[value].Position);
            }
        }

        public int FirstVisibleLineIndex => ScintillaCtrl.FirstVisibleLine;

        public int LastVisibleLine => FirstVisibleLineIndex + LinesOnScreen;

        public int LinesOnScreen => ScintillaCtrl.LinesOnScreen;

        public int SelectionLineStart => ScintillaCtrl.LineFromPosition(ScintillaCtrl.Selection.Start);

        public int SelectionLineEnd => ScintillaCtrl.LineFromPosition(ScintillaCtrl.Selection.End);

        /// <summary>
        /// The text of the lines, padding lines left out.
        /// </summary>
        public string TextContent => string.Join(Environment.NewLine, InputLines.Where(l => !l.IsNullLine).Select(l => l.Text));

        public DelegateCommand CopySelectedTextCommand
        {
            get
            {
                if (m_copySelectedTextCommand == null)
                {
                    m_copySelectedTextCommand = new DelegateCommand(new Action(() =>
                    {
                        string selected = ScintillaCtrl.GetTextRange(ScintillaCtrl.Selection.Start, ScintillaCtrl.Selection.Length);
                        if (!string.IsNullOrEmpty(selected))
                            Clipboard.SetText(selected);
                    }));
                }

                return m_copySelectedTextCommand;
            }
        }

        /// <summary>
        /// End of the line's text, its line end left out.
        /// </summary>
        public static int EndPositionOldManner(Line line)
        {
            return line.Position + line.Text.TrimEnd('\r', '\n').Length;
        }

        /// <summary>
        /// Shows the lines and marks their differences.
        /// </summary>
        public void SetInputLines(IList<ILineWrapper> lines, ObservableList<IMergeBlock> mergeBlocks, bool colorizeBackground, int rowNumber = 0)
        {
            OnUpdatingLines?.Invoke(this, EventArgs.Empty);

            InputLines = lines as List<ILineWrapper> ?? new List<ILineWrapper>(lines ?? new List<ILineWrapper>());
            MergeBlocks = mergeBlocks;
            m_colorizeBackground = colorizeBackground;

            ShowInputLines();
        }

        /// <summary>
        /// Shows the lines from the first to the last and puts the caret on the first.
        /// </summary>
        public void ShowLines(int startLine, int endLine)
        {
            if (ScintillaCtrl.Lines.Count == 0)
                return;

            startLine = Math.Max(0, Math.Min(startLine, ScintillaCtrl.Lines.Count - 1));
            endLine = Math.Max(startLine, Math.Min(endLine, ScintillaCtrl.Lines.Count - 1));

            if (startLine < ScintillaCtrl.FirstVisibleLine || endLine >= ScintillaCtrl.FirstVisibleLine + LinesOnScreen)
                ScintillaCtrl.FirstVisibleLine = startLine;

            CurrentLine = startLine;
        }

        /// <summary>
        /// Shows the lines again after their text or side changed.
        /// </summary>
        public void UpdateLines(int startLine, int count)
        {
            int position = ScintillaCtrl.CurrentPosition;
            ShowInputLines();
            ScintillaCtrl.GotoPosition(position);
        }

        public void RemoveLines(int startLine, int count)
        {
            if (startLine < 0 || startLine >= InputLines.Count)
                return;

            InputLines.RemoveRange(startLine, Math.Min(count, InputLines.Count - startLine));
            if (HandleInputLineCollectionChange)
                UpdateLines(startLine, count);
        }

        public void InsertLines(int startLine, IEnumerable<ILineWrapper> lines)
        {
            InputLines.InsertRange(Math.Max(0, Math.Min(startLine, InputLines.Count)), lines);
            if (HandleInputLineCollectionChange)
                UpdateLines(startLine, lines.Count());
        }

        /// <summary>
        /// Scrolls the other viewer with this one, and this one with the other.
        /// </summary>
        public void BindTextViewerTo(TextViewerUI anotherTextViewer)
        {
            if (anotherTextViewer == null || anotherTextViewer == this || m_boundTextViewers.Contains(anotherTextViewer))
                return;

            m_boundTextViewers.Add(anotherTextViewer);
            anotherTextViewer.BindTextViewerTo(this);
        }

        public void UnbindTextViewerFrom(TextViewerUI anotherTextViewer)
        {
            if (anotherTextViewer == null || !m_boundTextViewers.Remove(anotherTextViewer))
                return;

            anotherTextViewer.UnbindTextViewerFrom(this);
        }

        /// <summary>
        /// The viewer of the other side of the comparison (left for right, right for left), when bound.
        /// </summary>
        private TextViewerUI PairedTextViewer =>
            m_boundTextViewers.FirstOrDefault(v => (PanelSide == PanelSides.Left && v.PanelSide == PanelSides.Right) ||
                                                   (PanelSide == PanelSides.Right && v.PanelSide == PanelSides.Left));

        /// <summary>
        /// Colour of a line: its kind of difference on this side.
        /// </summary>
        internal DiffLevels GetLineDiffLevel(ILineWrapper line)
        {
            if (line == null)
                return DiffLevels.None;

            var mergedLine = line as IMergedLineWrapper;
            if (mergedLine != null)
            {
                if (mergedLine.PanelSide == PanelSides.Output)
                    return DiffLevels.ModifiedByUser | DiffLevels.Ignore;
                if (mergedLine.IsEqualLine)
                    return DiffLevels.None;
                DiffLevels side = mergedLine.PanelSide == PanelSides.Left ? DiffLevels.SourceLines : DiffLevels.DestinationLines;
                if ((mergedLine.DiffLevel & DiffLevels.Modified) == DiffLevels.Modified)
                    return DiffLevels.Update | side;
                if ((mergedLine.DiffLevel & DiffLevels.Deleted) == DiffLevels.Deleted)
                    return DiffLevels.Delete | side;
                if ((mergedLine.DiffLevel & DiffLevels.Added) == DiffLevels.Added)
                    return DiffLevels.Insert | side;
                return DiffLevels.None;
            }

            DiffLevels panel = PanelSide == PanelSides.Left ? DiffLevels.SourceLines : DiffLevels.DestinationLines;

            // A padding line on the left stands for a line added on the right, and one on the right for a deleted line.
            if (line.IsNullLine)
                return (PanelSide == PanelSides.Left ? DiffLevels.Insert : DiffLevels.Delete) | panel;

            var differences = (line.Differences ?? new List<IDifference>()).Where(d => !(d is NullDifference)).ToList();
            if (differences.Count == 0)
            {
                // A line whose changed characters all stand on the other side (text only added there, or only removed
                // here) is still one side of a changed pair: the line at the same index of the other side tells.
                TextViewerUI other = PairedTextViewer;
                ILineWrapper pair = other != null && line.Index >= 0 && line.Index < other.InputLines.Count ? other.InputLines[line.Index] : null;
                if (pair != null && !pair.IsNullLine && pair.Differences != null && pair.Differences.Any(d => !(d is NullDifference)))
                    return DiffLevels.Update | panel;
                return DiffLevels.None;
            }
            // A difference over the whole line is a line deleted from the left or added on the right; a part of it
            // is a change.
            int textLength = line.Text?.Length ?? 0;
            bool wholeLine = differences.All(d => d.DiffType != DifferenceType.MODIFIED) &&
                             differences.Sum(d => d.Length) >= textLength;
            if (!wholeLine)
                return DiffLevels.Update | panel;
            if (differences.Any(d => d.DiffType == DifferenceType.DELETED))
                return DiffLevels.Delete | panel;
            return DiffLevels.Insert | panel;
        }

        private void ShowInputLines()
        {
            Scintilla scintilla = ScintillaCtrl;
            int firstVisibleLine = scintilla.FirstVisibleLine;

            // Lines end in CR LF, as the editor's line end mode is; the HTML export counts two characters per line end.
            scintilla.Text = string.Join(EOL, InputLines.Select(l => l == null || l.IsNullLine ? string.Empty : l.Text)) + EOL;

            SyntaxHighlighter.Highlight(scintilla, PanelSide == PanelSides.Left ? SyntaxHighlighter.LeftLanguage : SyntaxHighlighter.RightLanguage);

            DiffLevels panel = PanelSide == PanelSides.Left ? DiffLevels.SourceLines : DiffLevels.DestinationLines;
            SetMarker(MARKER_INSERT, DiffColorCollection.Instance[DiffLevels.Insert | panel].Background);
            SetMarker(MARKER_DELETE, DiffColorCollection.Instance[DiffLevels.Delete | panel].Background);
            SetMarker(MARKER_UPDATE, DiffColorCollection.Instance[DiffLevels.Update | panel].Background);
            SetMarker(MARKER_NULL_LINE, Color.FromArgb(40, Color.Gray));
            SetMarker(MARKER_MODIFIED_BY_USER, DiffColorCollection.Instance[DiffLevels.ModifiedByUser | DiffLevels.Ignore].Background);
            scintilla.Indicators[INDICATOR_CHANGED_TEXT].ForeColor = DiffColorCollection.Instance[DiffLevels.Update | panel].Foreground;

            if (m_colorizeBackground)
            {
                for (int i = 0; i < InputLines.Count; i++)
                    MarkLine(i, InputLines[i]);
            }

            // The other side's marks depend on these lines too (a line changed only on this side).
            TextViewerUI other = PairedTextViewer;
            if (other != null && other.m_colorizeBackground)
            {
                for (int i = 0; i < other.InputLines.Count && i < other.ScintillaCtrl.Lines.Count; i++)
                    other.MarkLine(i, other.InputLines[i]);
            }

            if (firstVisibleLine > 0)
                scintilla.FirstVisibleLine = firstVisibleLine;

            CheckBoxPanel.UpdateCheckBoxes();
        }

        private void SetMarker(int marker, Color backColor)
        {
            ScintillaCtrl.Markers[marker].Symbol = MarkerSymbol.Background;
            ScintillaCtrl.Markers[marker].SetBackColor(backColor);
        }

        private void MarkLine(int index, ILineWrapper line)
        {
            DiffLevels level = GetLineDiffLevel(line);
            if (level == DiffLevels.None)
                return;

            Line scintillaLine = ScintillaCtrl.Lines[index];

            if (line.IsNullLine)
                scintillaLine.MarkerAdd(MARKER_NULL_LINE);
            else if ((level & DiffLevels.ModifiedByUser) == DiffLevels.ModifiedByUser)
                scintillaLine.MarkerAdd(MARKER_MODIFIED_BY_USER);
            else if ((level & DiffLevels.Update) == DiffLevels.Update)
                scintillaLine.MarkerAdd(MARKER_UPDATE);
            else if ((level & DiffLevels.Delete) == DiffLevels.Delete)
                scintillaLine.MarkerAdd(MARKER_DELETE);
            else if ((level & DiffLevels.Insert) == DiffLevels.Insert)
                scintillaLine.MarkerAdd(MARKER_INSERT);

            if (line.IsNullLine || line is IMergedLineWrapper || line.Differences == null)
                return;

            // The changed characters of the line
            ScintillaCtrl.IndicatorCurrent = INDICATOR_CHANGED_TEXT;
            int lineLength = line.Text?.Length ?? 0;
            foreach (IDifference difference in line.Differences.Where(d => !(d is NullDifference) && d.Length > 0))
            {
                int start = Math.Max(0, Math.Min(difference.StartPosition, lineLength));
                int length = Math.Min(difference.Length, lineLength - start);
                if (length > 0)
                    ScintillaCtrl.IndicatorFillRange(scintillaLine.Position + start, length);
            }
        }

        private void ScintillaCtrl_UpdateUI(object sender, UpdateUIEventArgs e)
        {
            int currentLine = ScintillaCtrl.CurrentLine;
            if (currentLine != m_lastCurrentLine)
            {
                m_lastCurrentLine = currentLine;
                CurrentLineChanged?.Invoke(this, EventArgs.Empty);
            }

            int firstVisibleLine = ScintillaCtrl.FirstVisibleLine;
            if (firstVisibleLine != m_lastFirstVisibleLine)
            {
                m_lastFirstVisibleLine = firstVisibleLine;
                VerticalScrollChanged?.Invoke(firstVisibleLine);
                CheckBoxPanel.UpdateCheckBoxes();

                if (!m_scrollingBoundViewers)
                {
                    m_scrollingBoundViewers = true;
                    foreach (TextViewerUI boundViewer in m_boundTextViewers)
                    {
                        if (!boundViewer.m_scrollingBoundViewers && boundViewer.FirstVisibleLineIndex != firstVisibleLine)
                        {
                            boundViewer.m_scrollingBoundViewers = true;
                            boundViewer.ScintillaCtrl.FirstVisibleLine = firstVisibleLine;
                            boundViewer.m_scrollingBoundViewers = false;
                        }
                    }
                    m_scrollingBoundViewers = false;
                }
            }
        }

        private void InitializeComponent()
        {
            this.axMetroPanel1 = new DevExpress.XtraEditors.PanelControl();
            this.pnlScintilla = new DevExpress.XtraEditors.PanelControl();
            this.ScintillaCtrl = new Scintilla();
            this.CheckBoxPanel = new DiffCheckBoxPanelUI();
            this.SuspendLayout();
            // 
            // axMetroPanel1
            // 
            this.axMetroPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.axMetroPanel1.Controls.Add(this.pnlScintilla);
            this.axMetroPanel1.Controls.Add(this.CheckBoxPanel);
            this.axMetroPanel1.Dock = DockStyle.Fill;
            this.axMetroPanel1.Name = "axMetroPanel1";
            // 
            // pnlScintilla
            // 
            this.pnlScintilla.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlScintilla.Controls.Add(this.ScintillaCtrl);
            this.pnlScintilla.Dock = DockStyle.Fill;
            this.pnlScintilla.Name = "pnlScintilla";
            // 
            // ScintillaCtrl
            // 
            this.ScintillaCtrl.Dock = DockStyle.Fill;
            this.ScintillaCtrl.Name = "ScintillaCtrl";
            this.ScintillaCtrl.ReadOnly = true;
            // 
            // CheckBoxPanel
            // 
            this.CheckBoxPanel.Dock = DockStyle.Left;
            this.CheckBoxPanel.Name = "CheckBoxPanel";
            this.CheckBoxPanel.Size = new Size(20, 150);
            this.CheckBoxPanel.TextViewer = this;
            this.CheckBoxPanel.Visible = false;
            // 
            // TextViewerUI
            // 
            this.Controls.Add(this.axMetroPanel1);
            this.Name = "TextViewerUI";
            this.ResumeLayout(false);
        }
    }
}
