// Stand-in for the ScintillaNET editor control: a RichTextBox whose lines, styles, markers and indicators show as text colours and line backgrounds.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum WrapMode { None, Word, Char, Whitespace }

    public enum MarkerSymbol { Circle, RoundRect, Arrow, SmallRect, ShortArrow, Empty, Background, FullRect, LeftRect }

    public enum IndicatorStyle { Plain, Squiggle, TT, Diagonal, Strike, Hidden, Box, RoundBox, StraightBox, FullBox, TextFore }

    /// <summary>Text style: the font and colours that StartStyling/SetStyling put on a range.</summary>
    public class Style
    {
        public const int Default = 32;
        public const int LineNumber = 33;

        internal Style(int index) { Index = index; }

        public int Index { get; }
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;
        public string Font { get; set; } = FontFamily.GenericMonospace.Name;
        public float SizeF { get; set; } = 9.75F;
        public int Size { get { return (int)SizeF; } set { SizeF = value; } }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
    }

    public class StyleCollection
    {
        private readonly Style[] m_styles = new Style[256];

        internal StyleCollection()
        {
            for (int i = 0; i < m_styles.Length; i++)
                m_styles[i] = new Style(i);
        }

        public int Count { get { return m_styles.Length; } }
        /// <summary>An index past either end gives the nearest style.</summary>
        public Style this[int index] { get { return m_styles[Math.Max(0, Math.Min(index, Count - 1))]; } }
    }

    /// <summary>A line marker; a Background marker colours the whole line with its BackColor.</summary>
    public class Marker
    {
        internal Marker(int index) { Index = index; }

        public int Index { get; }
        public MarkerSymbol Symbol { get; set; } = MarkerSymbol.Circle;
        public Color BackColor { get; private set; } = Color.Empty;
        public Color ForeColor { get; private set; } = Color.Empty;
        public void SetBackColor(Color color) { BackColor = color; }
        public void SetForeColor(Color color) { ForeColor = color; }
    }

    public class MarkerCollection
    {
        private readonly Marker[] m_markers = new Marker[32];

        internal MarkerCollection()
        {
            for (int i = 0; i < m_markers.Length; i++)
                m_markers[i] = new Marker(i);
        }

        public int Count { get { return m_markers.Length; } }
        public Marker this[int index] { get { return m_markers[index]; } }
    }

    /// <summary>A range indicator; filled ranges show in its ForeColor as background.</summary>
    public class Indicator
    {
        internal Indicator(int index) { Index = index; }

        public int Index { get; }
        public IndicatorStyle Style { get; set; } = IndicatorStyle.Plain;
        public Color ForeColor { get; set; } = Color.Green;
        public int Alpha { get; set; } = 30;
        public bool Under { get; set; }
    }

    public class IndicatorCollection
    {
        private readonly Indicator[] m_indicators = new Indicator[32];

        internal IndicatorCollection()
        {
            for (int i = 0; i < m_indicators.Length; i++)
                m_indicators[i] = new Indicator(i);
        }

        public int Count { get { return m_indicators.Length; } }
        public Indicator this[int index] { get { return m_indicators[index]; } }
    }

    public class Line
    {
        private readonly Scintilla m_owner;

        internal Line(Scintilla owner, int index)
        {
            m_owner = owner;
            Index = index;
        }

        public int Index { get; }
        public int Number { get { return Index; } }
        public int Position { get { return m_owner.LineStart(Index); } }
        public int StartPosition { get { return Position; } }
        public int EndPosition { get { return m_owner.LineStart(Index + 1); } }
        public int Length { get { return EndPosition - Position; } }
        public string Text { get { return m_owner.GetTextRange(Position, Length); } }
        public int Height { get { return m_owner.LineHeight; } }
        public Line Next { get { return Index + 1 < m_owner.Lines.Count ? new Line(m_owner, Index + 1) : null; } }
        public Line Previous { get { return Index > 0 ? new Line(m_owner, Index - 1) : null; } }

        public int MarkerAdd(int marker)
        {
            m_owner.AddMarker(Index, marker);
            return marker;
        }

        public void MarkerDelete(int marker) { m_owner.DeleteMarker(Index, marker); }

        public uint MarkerGet() { return m_owner.GetMarkers(Index); }

        public void Goto() { m_owner.GotoPosition(Position); }
    }

    public class LineCollection
    {
        private readonly Scintilla m_owner;

        internal LineCollection(Scintilla owner) { m_owner = owner; }

        public int Count { get { return m_owner.LineStarts.Count; } }
        public Line this[int index] { get { return new Line(m_owner, index); } }
        public Line FromPosition(int position) { return new Line(m_owner, m_owner.LineFromPosition(position)); }
    }

    public class CaretInfo
    {
        private readonly Scintilla m_owner;
        internal CaretInfo(Scintilla owner) { m_owner = owner; }
        public int Position { get { return m_owner.CurrentPosition; } }
        public int LineNumber { get { return m_owner.CurrentLine; } }
        public void Goto(int position) { m_owner.GotoPosition(position); }
    }

    /// <summary>A span of the text, from its start position to its end position.</summary>
    public class Range
    {
        internal Range(Scintilla owner, int start, int end) { Start = start; End = end; Text = owner.GetTextRange(start, end - start); }
        public int Start { get; }
        public int End { get; }
        public string Text { get; }
    }

    public class SelectionInfo
    {
        private readonly Scintilla m_owner;
        internal SelectionInfo(Scintilla owner) { m_owner = owner; }
        public int Start { get { return m_owner.FromShown(m_owner.SelectionStart); } }
        public int End { get { return m_owner.FromShown(m_owner.SelectionStart + m_owner.SelectionLength); } }
        public int Length { get { return End - Start; } }
    }

    public class UpdateUIEventArgs : EventArgs { }

    /// <summary>
    /// Editor control: the text is kept as given (with its own line ends) and shown in the rich text box; positions
    /// count characters of that text. Styles, line markers and indicators are kept per character and per line and
    /// painted onto the shown text as colours.
    /// </summary>
    public class Scintilla : RichTextBox
    {
        private readonly Dictionary<int, uint> m_lineMarkers = new Dictionary<int, uint>();
        private readonly List<byte> m_styleBytes = new List<byte>();
        private readonly List<int[]> m_indicatorRanges = new List<int[]>();
        private string m_text = string.Empty;
        private List<int> m_lineStarts = new List<int> { 0 };
        private int m_stylingPosition;
        private int m_zoom;
        private bool m_updating;

        public Scintilla()
        {
            Lines = new LineCollection(this);
            Styles = new StyleCollection();
            Markers = new MarkerCollection();
            Indicators = new IndicatorCollection();
            Caret = new CaretInfo(this);
            Selection = new SelectionInfo(this);
            DetectUrls = false;
            HideSelection = false;
            WordWrap = false;
            Font = new Font(FontFamily.GenericMonospace, 9.75F);
        }

        public event EventHandler<UpdateUIEventArgs> UpdateUI;

        public new LineCollection Lines { get; }
        public StyleCollection Styles { get; }
        public MarkerCollection Markers { get; }
        public IndicatorCollection Indicators { get; }
        public CaretInfo Caret { get; }
        public SelectionInfo Selection { get; }
        public int TabWidth { get; set; } = 4;
        public int IndicatorCurrent { get; set; }

        internal List<int> LineStarts { get { return m_lineStarts; } }

        public override string Text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? string.Empty;
                m_lineStarts = new List<int> { 0 };
                for (int i = 0; i < m_text.Length; i++)
                {
                    if (m_text[i] == '\n')
                        m_lineStarts.Add(i + 1);
                }
                m_styleBytes.Clear();
                m_styleBytes.AddRange(new byte[m_text.Length]);
                m_lineMarkers.Clear();
                m_indicatorRanges.Clear();
                bool readOnly = ReadOnly;
                m_updating = true;
                ReadOnly = false;
                base.Text = m_text.Replace("\r\n", "\n").Replace('\r', '\n');
                ReadOnly = readOnly;
                m_updating = false;
                OnTextChanged(EventArgs.Empty);
            }
        }

        public new int TextLength { get { return m_text.Length; } }

        public WrapMode WrapMode
        {
            get { return WordWrap ? WrapMode.Word : WrapMode.None; }
            set { WordWrap = value != WrapMode.None; }
        }

        public int Zoom
        {
            get { return m_zoom; }
            set { m_zoom = value; ZoomFactor = Math.Max(0.1f, 1f + value / 10f); }
        }

        public int CurrentPosition
        {
            get { return FromShown(SelectionStart); }
            set { GotoPosition(value); }
        }

        public int CurrentLine { get { return LineFromPosition(CurrentPosition); } }
        public int LineHeight { get { return Math.Max(1, (int)Math.Ceiling(Font.GetHeight() * ZoomFactor)); } }
        public int LinesOnScreen { get { return Math.Max(1, ClientSize.Height / LineHeight); } }

        /// <summary>The first line shown; setting it scrolls that line to the top.</summary>
        public int FirstVisibleLine
        {
            get { return LineFromPosition(FromShown(GetCharIndexFromPosition(new Point(1, 1)))); }
            set
            {
                int line = Math.Max(0, Math.Min(value, Lines.Count - 1));
                int keepStart = SelectionStart, keepLength = SelectionLength;
                Select(ToShown(LineStart(Math.Min(Lines.Count - 1, line + LinesOnScreen - 1))), 0);
                ScrollToCaret();
                Select(ToShown(LineStart(line)), 0);
                ScrollToCaret();
                Select(keepStart, keepLength);
            }
        }

        public int XOffset { get; set; }

        internal int LineStart(int line)
        {
            if (line <= 0)
                return 0;
            return line < m_lineStarts.Count ? m_lineStarts[line] : m_text.Length;
        }

        /// <summary>Index in the shown text (one character per line end) of a position in the text.</summary>
        internal int ToShown(int position)
        {
            position = Math.Max(0, Math.Min(position, m_text.Length));
            int pairs = 0;
            for (int i = 1; i < position; i++)
            {
                if (m_text[i] == '\n' && m_text[i - 1] == '\r')
                    pairs++;
            }
            return position - pairs;
        }

        internal int FromShown(int index)
        {
            int shown = 0;
            for (int i = 0; i < m_text.Length; i++)
            {
                if (shown >= index)
                    return i;
                if (m_text[i] == '\r' && i + 1 < m_text.Length && m_text[i + 1] == '\n')
                    continue;
                shown++;
            }
            return m_text.Length;
        }

        public int LineFromPosition(int position)
        {
            int index = m_lineStarts.BinarySearch(position);
            return index >= 0 ? index : ~index - 1;
        }

        public int PointYFromPosition(int position) { return GetPositionFromCharIndex(ToShown(position)).Y; }

        public int GetCharAt(int position)
        {
            return position >= 0 && position < m_text.Length ? m_text[position] : 0;
        }

        public char CharAt(int position) { return (char)GetCharAt(position); }

        public Range GetRange(int start, int end) { return new Range(this, start, end); }

        public string GetTextRange(int position, int length)
        {
            position = Math.Max(0, Math.Min(position, m_text.Length));
            length = Math.Max(0, Math.Min(length, m_text.Length - position));
            return m_text.Substring(position, length);
        }

        public int GetStyleAt(int position)
        {
            return position >= 0 && position < m_styleBytes.Count ? m_styleBytes[position] : 0;
        }

        public void GotoPosition(int position)
        {
            Select(ToShown(position), 0);
            ScrollToCaret();
        }

        public void InsertText(int position, string text)
        {
            if (position < 0)
                position = CurrentPosition;
            Replace(position, 0, text);
        }

        public void DeleteRange(int position, int length)
        {
            Replace(position, length, string.Empty);
        }

        private void Replace(int position, int length, string text)
        {
            position = Math.Max(0, Math.Min(position, m_text.Length));
            length = Math.Max(0, Math.Min(length, m_text.Length - position));
            var styles = new List<byte>(m_styleBytes);
            styles.RemoveRange(position, Math.Min(length, styles.Count - position));
            styles.InsertRange(position, new byte[text.Length]);
            Text = m_text.Substring(0, position) + text + m_text.Substring(position + length);
            for (int i = 0; i < styles.Count && i < m_styleBytes.Count; i++)
                m_styleBytes[i] = styles[i];
            GotoPosition(position + text.Length);
        }

        public void ClearAll()
        {
            Text = string.Empty;
        }

        public void StyleResetDefault() { }

        public void StyleClearAll()
        {
            for (int i = 0; i < Styles.Count; i++)
            {
                if (i == Style.Default)
                    continue;
                Style s = Styles[i], d = Styles[Style.Default];
                s.BackColor = d.BackColor; s.ForeColor = d.ForeColor; s.Font = d.Font; s.SizeF = d.SizeF; s.Bold = d.Bold; s.Italic = d.Italic;
            }
        }

        public void StartStyling(int position) { m_stylingPosition = position; }

        /// <summary>Gives the next <paramref name="length"/> characters the style and paints them in its colours.</summary>
        public void SetStyling(int length, int style)
        {
            int start = m_stylingPosition;
            for (int i = start; i < start + length && i < m_styleBytes.Count; i++)
                m_styleBytes[i] = (byte)style;
            m_stylingPosition += length;
            Paint(start, length, Styles[style].ForeColor);
        }

        /// <summary>Fills the range with the current indicator's colour.</summary>
        public void IndicatorFillRange(int position, int length)
        {
            m_indicatorRanges.Add(new[] { IndicatorCurrent, position, length });
            Invalidate();
        }

        /// <summary>Clears the current indicator from the range.</summary>
        public void IndicatorClearRange(int position, int length)
        {
            m_indicatorRanges.RemoveAll(r => r[0] == IndicatorCurrent && r[1] >= position && r[1] + r[2] <= position + length);
            Invalidate();
        }

        internal void AddMarker(int line, int marker)
        {
            uint mask;
            m_lineMarkers.TryGetValue(line, out mask);
            m_lineMarkers[line] = mask | (1u << marker);
            PaintLineMarkers(line);
        }

        internal void DeleteMarker(int line, int marker)
        {
            if (line == -1)
            {
                foreach (int key in new List<int>(m_lineMarkers.Keys))
                    DeleteMarker(key, marker);
                return;
            }

            uint mask;
            if (!m_lineMarkers.TryGetValue(line, out mask))
                return;
            m_lineMarkers[line] = marker == -1 ? 0 : mask & ~(1u << marker);
            PaintLineMarkers(line);
        }

        internal uint GetMarkers(int line)
        {
            uint mask;
            m_lineMarkers.TryGetValue(line, out mask);
            return mask;
        }

        public void MarkerDeleteAll(int marker) { DeleteMarker(-1, marker); }

        private void PaintLineMarkers(int line)
        {
            Invalidate();
        }

        private void Paint(int position, int length, Color fore)
        {
            if (length <= 0 || position < 0 || position >= m_text.Length)
                return;
            int from = ToShown(position);
            int to = ToShown(Math.Min(m_text.Length, position + length));
            if (to <= from)
                return;
            int keepStart = SelectionStart, keepLength = SelectionLength;
            bool readOnly = ReadOnly;
            m_updating = true;
            ReadOnly = false;
            Select(from, to - from);
            if (!fore.IsEmpty)
                SelectionColor = fore;
            Select(keepStart, keepLength);
            ReadOnly = readOnly;
            m_updating = false;
        }

        /// <summary>
        /// The shown text loses its colours when the window is made: the styles are painted again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            for (int start = 0; start < m_styleBytes.Count;)
            {
                int end = start;
                while (end < m_styleBytes.Count && m_styleBytes[end] == m_styleBytes[start])
                    end++;
                if (m_styleBytes[start] != 0)
                    Paint(start, end - start, Styles[m_styleBytes[start]].ForeColor);
                start = end;
            }
        }

        /// <summary>
        /// After the text is drawn, lines with a background marker are dotted in its colour and indicator ranges are
        /// underlined in the indicator's colour.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != WM_PAINT || !IsHandleCreated || m_text.Length == 0)
                return;

            using (Graphics g = CreateGraphics())
            {
                foreach (KeyValuePair<int, uint> lineMarkers in m_lineMarkers)
                {
                    Color back = Color.Empty;
                    for (int marker = 0; marker < Markers.Count; marker++)
                    {
                        if ((lineMarkers.Value & (1u << marker)) != 0 && Markers[marker].Symbol == MarkerSymbol.Background && !Markers[marker].BackColor.IsEmpty)
                            back = Markers[marker].BackColor;
                    }
                    if (back.IsEmpty || lineMarkers.Key >= Lines.Count)
                        continue;
                    int y = GetPositionFromCharIndex(ToShown(LineStart(lineMarkers.Key))).Y;
                    if (y < -LineHeight || y > ClientSize.Height)
                        continue;
                    // A dotted fill: painting it again over a part that was not drawn anew leaves the same pixels.
                    using (var brush = new HatchBrush(HatchStyle.Percent25, Color.FromArgb(255, back), Color.Transparent))
                        g.FillRectangle(brush, 0, y, ClientSize.Width, LineHeight);
                }

                foreach (int[] range in m_indicatorRanges)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(255, Indicators[range[0]].ForeColor)))
                    {
                        int end = Math.Min(m_text.Length, range[1] + range[2]);
                        for (int start = range[1]; start < end;)
                        {
                            int lineEnd = Math.Min(end, LineStart(LineFromPosition(start) + 1));
                            Point from = GetPositionFromCharIndex(ToShown(start));
                            Point to = GetPositionFromCharIndex(ToShown(lineEnd));
                            int width = to.Y == from.Y ? to.X - from.X : ClientSize.Width - from.X;
                            if (from.Y >= -LineHeight && from.Y <= ClientSize.Height && width > 0)
                                g.FillRectangle(brush, from.X, from.Y + LineHeight - 2, width, 2);
                            start = lineEnd > start ? lineEnd : end;
                        }
                    }
                }
            }
        }

        private const int WM_PAINT = 0x000F;

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!m_updating)
                UpdateUI?.Invoke(this, new UpdateUIEventArgs());
        }

        protected override void OnVScroll(EventArgs e)
        {
            base.OnVScroll(e);
            UpdateUI?.Invoke(this, new UpdateUIEventArgs());
        }
    }
}
