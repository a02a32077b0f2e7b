/*
 * Draws a minimap of a text viewer's lines: a border, a marker at the current line, a colored
 * stroke for each line position taken from DiffColorCollection, and a rectangle for the visible
 * range. RelativeView must be set first. Its setter attaches to the viewer's size, caret, scroll,
 * zoom and line-update events, so each of them repaints the bar. Pressing or dragging with the
 * left button maps the pointer's Y to a line, scrolls the viewer to centre it and moves the caret
 * there.
 */
namespace SelsaRen.Common.MergeDiff.UI
{
    public class NavigationScrollBarUI : UserControlBase
    {
        private const int CHANGES_MARGIN_WIDTH = 4;
        private const int CURRENT_LINE_MARKER_WIDTH = 5;
        private const int INNER_RECTANGLE_MARGIN = 2;
        private const int MARGIN_LEFT_RIGHT = 8;
        /// <summary>
        /// The bordered area is inset by these margins on each side, which is why ClientHeight and
        /// ClientWidth subtract 16.
        /// </summary>
        private const int MARGIN_TOP_BOTTOM = 8;
        /// <summary>
        /// Read once at type initialization from the shared collection, so later changes to that
        /// style do not reach this bar.
        /// </summary>
        private static readonly System.Drawing.Color m_MergedModifiedColor = DiffColorCollection.Instance[Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Delete].NavigationScroll;
        /// <summary>
        /// Closed outline of a small right-pointing triangle centred on y = 0;
        /// DrawCurrentLineMarker moves it into place.
        /// </summary>
        private static System.Drawing.PointF[] m_CurrentLineMarkerPoints = new System.Drawing.PointF[]
        {
            new System.Drawing.PointF(0, -4),
            new System.Drawing.PointF(4, 0),
            new System.Drawing.PointF(0, 4),
            new System.Drawing.PointF(0, -4)
        };

        private TextViewerUI m_relativeTextViewer;
        private IHasNavigationScrollbar m_RelativeView;
        private System.ComponentModel.IContainer components;

        public NavigationScrollBarUI()
        {
            InitializeComponent();

            if (Utils.ControlsHelper.IsInDesignMode(this))
                return;

            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        }


        /// <summary>
        /// Height of the bordered area: with Height 150 it is 134, spanning y 8 to 142.
        /// </summary>
        public int ClientHeight
        {
            get { return Height - 16; }
        }

        public int ClientWidth
        {
            get { return Width - 16; }
        }

        /// <summary>
        /// Reads 0 with no viewer. A write is ignored when it is outside 0 to line count minus 1 or
        /// equals the current line.
        /// </summary>
        public int CurrentLineIndex
        {
            get => RelativeTextViewer?.ScintillaCtrl.CurrentLine ?? 0;
            set
            {
                if (RelativeTextViewer != null && RelativeTextViewer.CurrentLine != value && value >= 0 && value < RelativeTextViewer.ScintillaCtrl.Lines.Count)
                    RelativeTextViewer.CurrentLine = value;
            }
        }

        /// <summary>
        /// Reads -1 with no viewer; the setter scrolls by asking the viewer to show the range from
        /// value to value.
        /// </summary>
        public int FirstVisibleLineIndex
        {
            get => RelativeTextViewer?.ScintillaCtrl.FirstVisibleLine ?? -1;
            set
            {
                if (RelativeTextViewer != null && RelativeTextViewer.FirstVisibleLineIndex != value)
                    RelativeTextViewer.ShowLines(value, value);
            }
        }

        private int LinesCount
        {
            get { return m_relativeTextViewer?.InputLines.Count ?? 0; }
        }

        /// <summary>
        /// Lines per pixel of ClientHeight: 268 lines in 134 px gives 2, so line i is drawn at y =
        /// 8 + i / 2.
        /// </summary>
        private double NumberOfLinesPerPixel
        {
            get { return m_relativeTextViewer.InputLines.Count / (double)ClientHeight; }
        }


        private TextViewerUI RelativeTextViewer
        {
            get => m_relativeTextViewer;
            // Switching viewers first detaches the size, current-line, vertical-scroll and zoom
            // handlers from the previous viewer.
            set
            {
                if (m_relativeTextViewer != null)
                {
                    m_relativeTextViewer.SizeChanged -= m_textDifferences_SizeChanged;
                    m_relativeTextViewer.CurrentLineChanged -= m_relativeTextViewer_CurrentLineChanged;
                    m_relativeTextViewer.VerticalScrollChanged -= m_relativeTextViewer_VerticalScrollChanged;
                    m_relativeTextViewer.ZoomFactorChanged -= m_relativeTextViewer_ZoomFactorChanged;
                }

                m_relativeTextViewer = value;

                if (m_relativeTextViewer != null)
                {
                    m_relativeTextViewer.SizeChanged += m_textDifferences_SizeChanged;
                    m_relativeTextViewer.CurrentLineChanged += m_relativeTextViewer_CurrentLineChanged;
                    m_relativeTextViewer.VerticalScrollChanged += m_relativeTextViewer_VerticalScrollChanged;
                    m_relativeTextViewer.ZoomFactorChanged += m_relativeTextViewer_ZoomFactorChanged;
                    m_relativeTextViewer.OnUpdatingLines += m_relativeTextViewer_OnUpdatingLines;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal IHasNavigationScrollbar RelativeView
        {
            get => m_RelativeView;
            // Value must not be null, because its TextViewer is read immediately to attach the
            // events.
            set
            {
                m_RelativeView = value;
                RelativeTextViewer = value.TextViewer;
            }
        }

        private int VisibleLinesCount
        {
            get
            {
                // Falls back to 1 when no viewer is attached.
                try { return RelativeTextViewer?.LinesOnScreen ?? 1; }
                catch (System.OverflowException) { return RelativeTextViewer?.LinesOnScreen ?? 1; }
            }
        }

        /// <summary>
        /// Only startIndex is applied; length only decides whether a scroll is requested. The bar
        /// is then repainted synchronously.
        /// </summary>
        public void SetVisibleLines(int startIndex, int length)
        {
            if (FirstVisibleLineIndex != startIndex || VisibleLinesCount != length)
                FirstVisibleLineIndex = startIndex;

            this.Invalidate();
            this.Refresh();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            if (Utils.ControlsHelper.IsInDesignMode(this))
                return;

            // Order matters: the thumb is drawn last so it stays on top of the difference strokes.
            DrawBorder(e.Graphics);
            DrawCurrentLineMarker(e.Graphics);
            DrawDifferences(e.Graphics);
            DrawThumb(e.Graphics);
        }

        private void DrawBackground(System.Drawing.Graphics g)
        {
            g.FillRectangle(System.Drawing.Brushes.White, MARGIN_LEFT_RIGHT + CHANGES_MARGIN_WIDTH, MARGIN_TOP_BOTTOM + 1,
                                                          ClientWidth - CHANGES_MARGIN_WIDTH + 1, ClientHeight - 1);
        }

        private void DrawBorder(System.Drawing.Graphics g)
        {
            g.DrawRectangle(System.Drawing.Pens.LightGray, MARGIN_LEFT_RIGHT, MARGIN_TOP_BOTTOM, ClientWidth, ClientHeight);
        }

        private void DrawCurrentLineMarker(System.Drawing.Graphics g)
        {
            if (CurrentLineIndex >= 0 && LinesCount > 0)
            {
                int left = MARGIN_TOP_BOTTOM + (int)(CurrentLineIndex / NumberOfLinesPerPixel);
                // Shifts the origin so the triangle is drawn around that y, then shifts it back so
                // later drawing uses untranslated coordinates.
                g.TranslateTransform(1, left);
                g.FillPolygon(System.Drawing.Brushes.LightBlue, m_CurrentLineMarkerPoints);
                g.TranslateTransform(-1, -left);
            }
        }

        private void DrawDifferences(System.Drawing.Graphics g)
        {
            TextDifferencesUI textDiffsUI = RelativeView as TextDifferencesUI;
            if (textDiffsUI != null && textDiffsUI.IsOneSideEmpty())
            {
                // the comparison is being performed under the assumption that one of two sides is empty so there is no point
                // making calculations for diff positions
                DrawDiffsWithoutSpace(g);
                return;
            }

            using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Transparent))
            {
                int prevLineLeft = -1;
                int prevLineRight = -1;
                int prevTop = -1;
                // Each line becomes a 1-px horizontal stroke at its scaled y. When several lines
                // share a pixel row, a stroke is drawn only if its span differs from the previous
                // line's, and a later stroke paints over the earlier ones.
                for (int i = 0; i < LinesCount; i++)
                {
                    int top = MARGIN_TOP_BOTTOM + (int)(i / NumberOfLinesPerPixel);

                    // The full span runs from x 12 to Width - 8. With Width 40 that is 12..32;
                    // LeftPanel halves it to 12..22 and RightPanel to 22..32.
                    int left = MARGIN_LEFT_RIGHT + CHANGES_MARGIN_WIDTH;
                    int right = Width - MARGIN_LEFT_RIGHT;

                    Classes.Enums.DiffLevels diffLevel = RelativeView.GetDiffLevel(i);
                    // left panel
                    if ((diffLevel & Classes.Enums.DiffLevels.LeftPanel) == Classes.Enums.DiffLevels.LeftPanel)
                        right = (left + right) / 2;

                    // right panel
                    if ((diffLevel & Classes.Enums.DiffLevels.RightPanel) == Classes.Enums.DiffLevels.RightPanel)
                        left = (left + right) / 2;

                    if (left != prevLineLeft || right != prevLineRight || top != prevTop)
                    {
                        System.Drawing.Color color = DiffColorCollection.Instance[diffLevel].NavigationScroll;
                        // Styles with a transparent navigation color, such as the indexer's
                        // default, draw nothing.
                        if (color != System.Drawing.Color.Transparent)
                        {
                            pen.Color = color;
                            g.DrawLine(pen, left, top, right, top);
                        }
                    }

                    // The user-modified delete marker sits in a 1-px strip at x 9..10. It is
                    // checked only for the first line mapped to each pixel row.
                    if (top != prevTop)
                    {
                        if ((diffLevel & (Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Delete)) == (Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Delete))
                        {
                            pen.Color = m_MergedModifiedColor;
                            g.DrawLine(pen, MARGIN_LEFT_RIGHT + 1, top, MARGIN_LEFT_RIGHT + 2, top);
                        }
                    }

                    prevLineLeft = left;
                    prevLineRight = right;
                    prevTop = top;
                }
            }
        }

        private void DrawDiffsWithoutSpace(System.Drawing.Graphics g)
        {
            // Each line gets a fractional band of the padded height. Height 150 minus paddings of
            // 10 and 10 leaves 130, so 65 lines get 2 px each. With no lines the loop never runs
            // and this value is unused.
            float lineHeight = (Height - Padding.Top - Padding.Bottom) / (float)LinesCount;

            // the width should be: width of navigation bar - padding - width of modified marker
            float width = Width - MARGIN_LEFT_RIGHT - MARGIN_TOP_BOTTOM - CURRENT_LINE_MARKER_WIDTH;

            for (int i = 0; i < LinesCount; i++)
            {
                Classes.Enums.DiffLevels diffLevel = RelativeView.GetDiffLevel(i);

                System.Drawing.Color color = DiffColorCollection.Instance[diffLevel].NavigationScroll;
                if (color != System.Drawing.Color.Transparent)
                {
                    // LeftPanel lines fill half the width; all other lines fill the full width.
                    float currentWidth = (diffLevel & Classes.Enums.DiffLevels.LeftPanel) == Classes.Enums.DiffLevels.LeftPanel ? width / 2 : width;
                    using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(color))
                        g.FillRectangle(brush, MARGIN_LEFT_RIGHT + 1, i * lineHeight + MARGIN_TOP_BOTTOM + INNER_RECTANGLE_MARGIN, currentWidth, lineHeight);
                }

                // Drawn after the style band and across the full width, so on these lines the
                // marker color covers the band.
                if ((diffLevel & (Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Delete)) == (Classes.Enums.DiffLevels.ModifiedByUser | Classes.Enums.DiffLevels.Delete))
                {
                    // draw marker for changed line
                    using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(m_MergedModifiedColor))
                        g.FillRectangle(brush, MARGIN_LEFT_RIGHT + 1, i * lineHeight + MARGIN_TOP_BOTTOM, width, lineHeight);
                }
            }
        }

        private void DrawThumb(System.Drawing.Graphics g)
        {
            // Any exception is swallowed so that painting goes on without a thumb. This includes
            // the null dereference in NumberOfLinesPerPixel when no viewer is attached.
            try
            {
                // The thumb starts 3 px left of the border, and its width of ClientWidth + 6
                // carries it 3 px past the border's right edge.
                int left = MARGIN_LEFT_RIGHT - 3;
                int top = MARGIN_TOP_BOTTOM + (int)(FirstVisibleLineIndex / NumberOfLinesPerPixel);
                int width = ClientWidth + 6;
                // At least 2 px tall, so a very short visible range is still visible.
                int height = (int)System.Math.Max(VisibleLinesCount / NumberOfLinesPerPixel, 2);
                // When the thumb would run past ClientHeight, its height is cut so that its bottom
                // edge lands at ClientHeight + 8, the bottom of the border.
                if (top + height > ClientHeight)
                {
                    height = ClientHeight - top + MARGIN_TOP_BOTTOM;
                }

                g.DrawRectangle(System.Drawing.Pens.Gray, left, top, width, height);
            }
            catch (System.OverflowException)
            { }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// Invalidate followed by Refresh forces an immediate repaint, so the marker follows the
        /// caret.
        /// </summary>
        private void m_relativeTextViewer_CurrentLineChanged(object sender, System.EventArgs e)
        {
            this.Invalidate();
            this.Refresh();
        }

        private void m_relativeTextViewer_OnUpdatingLines(object sender, System.EventArgs e)
        {
            this.Refresh();
        }

        private void m_relativeTextViewer_VerticalScrollChanged(int value)
        {
            this.Invalidate();
            this.Refresh();
        }

        private void m_relativeTextViewer_ZoomFactorChanged(object sender, System.EventArgs e)
        {
            this.Invalidate();
            this.Refresh();
        }

        private void m_textDifferences_SizeChanged(object sender, System.EventArgs e)
        {
            this.Invalidate();
            this.Refresh();
        }

        private void NavigationScrollBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int lineIndex = (int)((e.Y - MARGIN_TOP_BOTTOM) * NumberOfLinesPerPixel);
                lineIndex = lineIndex < 0 ? 0 : lineIndex > LinesCount - 1 ? LinesCount - 1 : lineIndex;

                int firstLineIndex = lineIndex - VisibleLinesCount / 2;
                if (firstLineIndex < 0)
                    firstLineIndex = 0;

                if (firstLineIndex + VisibleLinesCount > LinesCount + 1)
                    firstLineIndex = LinesCount - VisibleLinesCount + 1;

                // Scrolls first, then moves the caret to the chosen line.
                SetVisibleLines(firstLineIndex, VisibleLinesCount);
                CurrentLineIndex = lineIndex;
            }
        }

        private void NavigationScrollBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Returning focus for scrolling with arrows
            m_relativeTextViewer?.ScintillaCtrl.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Double buffering keeps the frequent Invalidate and Refresh repaints from flickering.
        /// MouseDown shares the move handler, so a single click also jumps.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NavigationScrollBarUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.DoubleBuffered = true;
            this.Name = "NavigationScrollBarUI";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 4, 10);
            this.Size = new System.Drawing.Size(150, 600);
            this.MouseDown += NavigationScrollBar_MouseMove;
            this.MouseMove += NavigationScrollBar_MouseMove;
            this.MouseUp += NavigationScrollBar_MouseUp;
            this.ResumeLayout(false);

        }
    }
}
