using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Script editor: a rich text box that opens and saves its script file, goes to lines, finds and
    /// replaces text and marks the lines that a server reported errors on.
    /// </summary>
    public class SqlEditor : RichTextBox
    {
        private static readonly RichTextBoxScrollBars[] s_scrollBars =
        {
            RichTextBoxScrollBars.None, RichTextBoxScrollBars.Horizontal, RichTextBoxScrollBars.Vertical, RichTextBoxScrollBars.Both,
            RichTextBoxScrollBars.ForcedHorizontal, RichTextBoxScrollBars.ForcedVertical, RichTextBoxScrollBars.ForcedBoth
        };

        private string m_file;
        private string m_defaultDir;
        private Encoding m_encoding = Encoding.UTF8;
        private bool m_enableContextMenu = true;
        private int m_lineCount = 1;
        private int m_currentLine;
        private bool m_canUndo;
        private bool m_canRedo;
        private readonly List<int> m_redIndicators = new List<int>();
        private DevExpress.XtraBars.PopupMenu m_popupMenu;
        private int m_zoom;
        private readonly List<int[]> m_findMarkers = new List<int[]>();

        public event EventHandler CurrentLineChanged;
        public event EventHandler LineCountChanged;
        public event EventHandler ScriptChanged;
        public event EventHandler UndoRedoChanged;

        public SqlEditor()
        {
            AcceptsTab = true;
            DetectUrls = false;
            HideSelection = false;
            Font = new Font(FontFamily.GenericMonospace, 9.75F);
            EnableContextMenu = true;
        }

        /// <summary>
        /// The script file; null for a script that has no file yet.
        /// </summary>
        /// <summary>
        /// The font and colours the script is shown with.
        /// </summary>
        public DevExpress.Utils.AppearanceObject Appearance => m_appearance ?? (m_appearance = new DevExpress.Utils.AppearanceObject(this));
        private DevExpress.Utils.AppearanceObject m_appearance;

        public bool AutoScroll { get; set; }

        public Size AutoScrollMinSize { get; set; }

        /// <summary>
        /// Zero-based line of the caret (as CurrentLineNumber).
        /// </summary>
        public int CurrentLine
        {
            get { return CurrentLineNumber; }
            set { CurrentLineNumber = value; }
        }

        /// <summary>
        /// Zoom steps from the normal size (0).
        /// </summary>
        public int Zoom
        {
            get { return m_zoom; }
            set { m_zoom = value; ZoomFactor = Math.Max(0.1f, 1f + value / 10f); }
        }

        /// <summary>
        /// The editing control itself, for callers that take its key events.
        /// </summary>
        public RichTextBox Scintilla
        {
            get { return this; }
        }

        /// <summary>
        /// The editor's context menu as a bar popup menu (undo, redo, cut, copy, paste, delete, select all), shown on a right click; callers change its items.
        /// </summary>
        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get { return m_popupMenu ?? (m_popupMenu = CreatePopupMenu()); }
        }

        /// <summary>
        /// Zero-based line of the caret.
        /// </summary>
        public int CurrentLineNumber
        {
            get { return SelectedLine; }
            set { GoToLine(value + 1); }
        }

        /// <summary>
        /// Zero-based line shown at the top; setting it scrolls that line into view.
        /// </summary>
        public int FirstVisibleLineIndex
        {
            get { return GetLineFromCharIndex(GetCharIndexFromPosition(new Point(1, 1))); }
            set { GoToLine(value + 1); }
        }

        public bool HandleInputLineCollectionChange { get; set; }

        public bool HighlightLineWithChanges { get; set; }

        public bool SyntaxHighlighting { get; set; } = true;

        [DefaultValue(null)]
        public string File
        {
            get { return m_file; }
            set { m_file = value; }
        }

        [DefaultValue(false)]
        public bool LineNumbers { get; set; }

        [DefaultValue(false)]
        public bool MarkCurrentLine { get; set; }

        public SyntaxHighlightLanguage SyntaxHighlightLanguage { get; set; } = SyntaxHighlightLanguage.MsSql;

        public SqlEditorScrollBarType SqlEditorScrollBarType
        {
            get { return (SqlEditorScrollBarType)Array.IndexOf(s_scrollBars, ScrollBars); }
            set { ScrollBars = s_scrollBars[(int)value]; }
        }

        [DefaultValue(true)]
        public bool EnableContextMenu
        {
            get { return m_enableContextMenu; }
            set
            {
                m_enableContextMenu = value;
                ContextMenuStrip = value ? CreateContextMenu() : null;
            }
        }

        public int LineCount
        {
            get { return Math.Max(1, Lines.Length); }
        }

        /// <summary>
        /// Zero-based line of the caret.
        /// </summary>
        public int SelectedLine
        {
            get { return GetLineFromCharIndex(SelectionStart); }
        }

        /// <summary>
        /// Zero-based lines marked as having errors.
        /// </summary>
        public IList<int> RedIndicators
        {
            get { return m_redIndicators.AsReadOnly(); }
        }

        /// <summary>
        /// Opens a script file; with no file the editor starts empty and SaveFileAs offers defaultDir.
        /// </summary>
        public void OpenFile(string file, string defaultDir = null, Encoding encoding = null)
        {
            m_defaultDir = defaultDir;
            if (string.IsNullOrEmpty(file))
            {
                m_file = null;
                Text = string.Empty;
            }
            else
            {
                using (var reader = new StreamReader(file, encoding ?? Encoding.UTF8, encoding == null))
                {
                    Text = reader.ReadToEnd();
                    m_encoding = reader.CurrentEncoding;
                }

                m_file = file;
                m_defaultDir = Path.GetDirectoryName(Path.GetFullPath(file));
            }

            Modified = false;
            ClearUndo();
            OnUndoRedoChanged();
        }

        public void SaveFile()
        {
            if (string.IsNullOrEmpty(m_file))
            {
                SaveFileAs();
                return;
            }

            System.IO.File.WriteAllText(m_file, Text, m_encoding);
            Modified = false;
        }

        /// <summary>
        /// Asks for a file name and saves the script there; false when the user cancels.
        /// </summary>
        public bool SaveFileAs()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
                dialog.InitialDirectory = m_defaultDir ?? string.Empty;
                dialog.FileName = m_file == null ? string.Empty : Path.GetFileName(m_file);
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                {
                    return false;
                }

                m_file = dialog.FileName;
            }

            SaveFile();
            return true;
        }

        /// <summary>
        /// Moves the caret to the start of a one-based line.
        /// </summary>
        public void GoToLine(int lineNumber)
        {
            int line = Math.Max(0, Math.Min(lineNumber - 1, LineCount - 1));
            int index = GetFirstCharIndexFromLine(line);
            Select(index < 0 ? TextLength : index, 0);
            ScrollToCaret();
        }

        public void AddRedIndicator(int line)
        {
            if (line < 0 || line >= LineCount || m_redIndicators.Contains(line))
            {
                return;
            }

            m_redIndicators.Add(line);
            ColorLine(line, Color.Red);
        }

        public void ClearRedIndicators()
        {
            foreach (int line in m_redIndicators)
            {
                if (line < LineCount)
                {
                    ColorLine(line, ForeColor);
                }
            }

            m_redIndicators.Clear();
        }

        /// <summary>
        /// Selects the next match after the selection (or before it, searching backward). start is true
        /// when the search went past the end of the script and went on from the other end.
        /// </summary>
        public bool Find(string text, out bool start, bool backward, bool matchCase, bool wholeWord, bool wordStart, bool regularExpression)
        {
            start = false;
            Regex regex = CreateRegex(text, matchCase, wholeWord, wordStart, regularExpression);
            string content = Text;
            Match found = null;
            if (backward)
            {
                foreach (Match match in regex.Matches(content))
                {
                    if (match.Index + match.Length <= SelectionStart && match.Length > 0)
                        found = match;
                }

                if (found == null)
                {
                    MatchCollection all = regex.Matches(content);
                    if (all.Count > 0)
                    {
                        found = all[all.Count - 1];
                        start = true;
                    }
                }
            }
            else
            {
                found = regex.Match(content, Math.Min(SelectionStart + SelectionLength, content.Length));
                if (!found.Success || found.Length == 0)
                {
                    found = regex.Match(content);
                    start = found.Success && found.Length > 0;
                }
            }

            if (found == null || !found.Success || found.Length == 0)
            {
                start = false;
                return false;
            }

            MarkFound(found.Index, found.Length);
            Select(found.Index, found.Length);
            ScrollToCaret();
            return true;
        }

        /// <summary>
        /// Replaces the selection when it is a match, then finds the next match.
        /// </summary>
        public bool Replace(string text, string replacement, out bool start, bool backward, bool matchCase, bool wholeWord, bool wordStart, bool regularExpression)
        {
            Regex regex = CreateRegex(text, matchCase, wholeWord, wordStart, regularExpression);
            if (SelectionLength > 0)
            {
                Match selected = regex.Match(Text, SelectionStart, SelectionLength);
                if (selected.Success && selected.Index == SelectionStart && selected.Length == SelectionLength)
                {
                    SelectedText = regularExpression ? selected.Result(replacement) : replacement;
                }
            }

            return Find(text, out start, backward, matchCase, wholeWord, wordStart, regularExpression);
        }

        /// <summary>
        /// Replaces every match in the script (or in the text after the caret) and returns how many.
        /// </summary>
        public int ReplaceAll(string text, string replacement, bool wholeScript, bool matchCase, bool wholeWord, bool wordStart, bool regularExpression)
        {
            Regex regex = CreateRegex(text, matchCase, wholeWord, wordStart, regularExpression);
            int from = wholeScript ? 0 : SelectionStart;
            string content = Text;
            int count = 0;
            string replaced = regex.Replace(content.Substring(from), match =>
            {
                count++;
                return regularExpression ? match.Result(replacement) : replacement;
            });
            if (count > 0)
            {
                Text = content.Substring(0, from) + replaced;
            }

            return count;
        }

        public void ClearFindMarkers()
        {
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            foreach (int[] marker in m_findMarkers)
            {
                if (marker[0] + marker[1] <= TextLength)
                {
                    Select(marker[0], marker[1]);
                    SelectionBackColor = BackColor;
                }
            }

            m_findMarkers.Clear();
            Select(selectionStart, selectionLength);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ScriptChanged?.Invoke(this, EventArgs.Empty);
            int lineCount = LineCount;
            if (lineCount != m_lineCount)
            {
                m_lineCount = lineCount;
                LineCountChanged?.Invoke(this, EventArgs.Empty);
            }

            OnUndoRedoChanged();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            int line = SelectedLine;
            if (line != m_currentLine)
            {
                m_currentLine = line;
                CurrentLineChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnUndoRedoChanged()
        {
            if (CanUndo == m_canUndo && CanRedo == m_canRedo)
            {
                return;
            }

            m_canUndo = CanUndo;
            m_canRedo = CanRedo;
            UndoRedoChanged?.Invoke(this, EventArgs.Empty);
        }

        private static Regex CreateRegex(string text, bool matchCase, bool wholeWord, bool wordStart, bool regularExpression)
        {
            string pattern = regularExpression ? text : Regex.Escape(text);
            if (wholeWord)
            {
                pattern = @"\b" + pattern + @"\b";
            }
            else if (wordStart)
            {
                pattern = @"\b" + pattern;
            }

            return new Regex(pattern, matchCase ? RegexOptions.Multiline : RegexOptions.Multiline | RegexOptions.IgnoreCase);
        }

        private void MarkFound(int index, int length)
        {
            Select(index, length);
            SelectionBackColor = Color.Yellow;
            m_findMarkers.Add(new[] { index, length });
        }

        private void ColorLine(int line, Color color)
        {
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            int first = GetFirstCharIndexFromLine(line);
            int next = line + 1 < LineCount ? GetFirstCharIndexFromLine(line + 1) : TextLength;
            if (first >= 0 && next > first)
            {
                Select(first, next - first);
                SelectionColor = color;
            }

            Select(selectionStart, selectionLength);
        }

        private DevExpress.XtraBars.PopupMenu CreatePopupMenu()
        {
            var menu = new DevExpress.XtraBars.PopupMenu(new DevExpress.XtraBars.BarManager());
            Action<string, Action, bool> add = (caption, action, beginGroup) =>
            {
                var item = new DevExpress.XtraBars.BarButtonItem(menu.Manager, caption);
                item.ItemClick += (s, e) => action();
                menu.ItemLinks.Add(item, beginGroup);
            };
            add("Undo", Undo, false);
            add("Redo", Redo, false);
            add("Cut", Cut, true);
            add("Copy", Copy, false);
            add("Paste", Paste, false);
            add("Delete", () => SelectedText = string.Empty, false);
            add("Select all", SelectAll, true);
            MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && ContextMenuStrip == null)
                    menu.ShowPopup(PointToScreen(e.Location));
            };
            return menu;
        }

        private ContextMenuStrip CreateContextMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("Undo", null, (s, e) => Undo());
            menu.Items.Add("Redo", null, (s, e) => Redo());
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Cut", null, (s, e) => Cut());
            menu.Items.Add("Copy", null, (s, e) => Copy());
            menu.Items.Add("Paste", null, (s, e) => Paste());
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Select all", null, (s, e) => SelectAll());
            return menu;
        }

        /// <summary>The script as an HTML page with the given title, in the editor's font.</summary>
        public string TextToHtml(string title)
        {
            return "<html><head><title>" + System.Net.WebUtility.HtmlEncode(title) + "</title><style>pre { font-family: Consolas; font-size: 10pt; }</style></head><body><pre>"
                + System.Net.WebUtility.HtmlEncode(Text) + "</pre></body></html>";
        }
    }
}
