using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.Metro.UI.Controls
{
    /// <summary>
    /// Vertical scroll bar in the Metro colours, painted by ScrollBarExRenderer: arrow buttons at
    /// both ends and a thumb that can be dragged. Scroll is raised when the user moves it.
    /// </summary>
    public class AxMetroScrollBar : Control
    {
        private const int ArrowHeight = 19;

        private int m_minimum;
        private int m_maximum = 100;
        private int m_largeChange = 10;
        private int m_value;
        private bool m_dragging;
        private int m_dragOffset;
        private ScrollBarState m_thumbState = ScrollBarState.Normal;

        public AxMetroScrollBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Width = ArrowHeight;
        }

        public event ScrollEventHandler Scroll;

        public int Minimum
        {
            get { return m_minimum; }
            set { m_minimum = value; SetValue(m_value, false); }
        }

        public int Maximum
        {
            get { return m_maximum; }
            set { m_maximum = value; SetValue(m_value, false); }
        }

        public int LargeChange
        {
            get { return m_largeChange; }
            set { m_largeChange = Math.Max(1, value); Invalidate(); }
        }

        public int SmallChange { get; set; } = 1;

        /// <summary>
        /// Vertical by default; a horizontal bar runs its arrows and thumb from left to right.
        /// </summary>
        public ScrollOrientation Orientation { get; set; } = ScrollOrientation.VerticalScroll;

        private bool Horizontal
        {
            get { return Orientation == ScrollOrientation.HorizontalScroll; }
        }

        private int Length
        {
            get { return Horizontal ? Width : Height; }
        }

        private int Along(Point p)
        {
            return Horizontal ? p.X : p.Y;
        }

        private Rectangle Oriented(int start, int length, int inset)
        {
            return Horizontal
                ? new Rectangle(start, inset, length, Math.Max(1, Height - 2 * inset))
                : new Rectangle(inset, start, Math.Max(1, Width - 2 * inset), length);
        }

        public int Value
        {
            get { return m_value; }
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Moves the thumb; raiseScroll tells whether Scroll is raised for the move.
        /// </summary>
        public void SetValue(int value, bool raiseScroll)
        {
            int highest = Math.Max(m_minimum, m_maximum - m_largeChange + 1);
            int newValue = Math.Max(m_minimum, Math.Min(value, highest));
            int oldValue = m_value;
            m_value = newValue;
            Invalidate();
            if (raiseScroll && oldValue != newValue)
            {
                Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, oldValue, newValue, Orientation));
            }
        }

        private Rectangle TrackBounds
        {
            get { return Oriented(ArrowHeight, Math.Max(0, Length - 2 * ArrowHeight), 0); }
        }

        private Rectangle ThumbBounds
        {
            get
            {
                Rectangle track = TrackBounds;
                int range = Math.Max(1, m_maximum - m_minimum + 1);
                int trackStart = Horizontal ? track.Left : track.Top;
                int trackLength = Horizontal ? track.Width : track.Height;
                int thumbHeight = Math.Max(10, Math.Min(trackLength, trackLength * m_largeChange / range));
                int movable = Math.Max(1, m_maximum - m_minimum - m_largeChange + 1);
                int top = trackStart + (trackLength - thumbHeight) * (m_value - m_minimum) / movable;
                return Oriented(Math.Min(top, trackStart + trackLength - thumbHeight), thumbHeight, 2);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var up = Oriented(0, ArrowHeight, 0);
            var down = Oriented(Length - ArrowHeight, ArrowHeight, 0);
            ScrollBarArrowButtonState arrowState = Enabled ? ScrollBarArrowButtonState.Normal : ScrollBarArrowButtonState.Disabled;
            ScrollBarExRenderer.DrawBackground(e.Graphics, ClientRectangle, Orientation);
            ScrollBarExRenderer.DrawTrack(e.Graphics, TrackBounds, ScrollBarState.Normal, Orientation);
            ScrollBarExRenderer.DrawArrowButton(e.Graphics, up, arrowState, true, Orientation);
            ScrollBarExRenderer.DrawArrowButton(e.Graphics, down, arrowState, false, Orientation);
            ScrollBarExRenderer.DrawThumb(e.Graphics, ThumbBounds, Enabled ? m_thumbState : ScrollBarState.Disabled, Orientation);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Rectangle thumb = ThumbBounds;
            int along = Along(e.Location);
            int thumbStart = Horizontal ? thumb.Left : thumb.Top;
            if (along < ArrowHeight)
            {
                SetValue(m_value - SmallChange, true);
            }
            else if (along >= Length - ArrowHeight)
            {
                SetValue(m_value + SmallChange, true);
            }
            else if (thumb.Contains(e.Location))
            {
                m_dragging = true;
                m_dragOffset = along - thumbStart;
                m_thumbState = ScrollBarState.Pressed;
                Invalidate();
            }
            else
            {
                SetValue(along < thumbStart ? m_value - m_largeChange : m_value + m_largeChange, true);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_dragging)
            {
                ScrollBarState hover = ThumbBounds.Contains(e.Location) ? ScrollBarState.Hot : ScrollBarState.Normal;
                if (hover != m_thumbState)
                {
                    m_thumbState = hover;
                    Invalidate();
                }
                return;
            }

            Rectangle track = TrackBounds;
            int free = Math.Max(1, Horizontal ? track.Width - ThumbBounds.Width : track.Height - ThumbBounds.Height);
            int movable = Math.Max(1, m_maximum - m_minimum - m_largeChange + 1);
            SetValue(m_minimum + (Along(e.Location) - m_dragOffset - (Horizontal ? track.Left : track.Top)) * movable / free, true);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragging = false;
            m_thumbState = ScrollBarState.Normal;
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetValue(m_value - Math.Sign(e.Delta) * SmallChange * 3, true);
        }
    }
}
