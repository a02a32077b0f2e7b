/*
 * Holds the drawing resources and layout rectangles used to paint a diagram of containers, tasks,
 * annotations and connecting lines with System.Drawing. Each Format method rebuilds one group of
 * properties from the given position, size and state, so a caller first sets up the format for an
 * element and then reads the matching pens, fonts, brushes and rectangles to draw it. The
 * properties of a group stay null until its method has run, and each call replaces the objects
 * from the previous call with new ones.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SelsaRen.Common.SsisLoader
{
    internal class DiagramFormat
    {
        #region Constants

        private const int ARROW_LINE_WIDTH = 4;
        private const int CONTAINER_BORDER_WIDTH = 1;
        private const string CONTAINER_FONT_FAMILY = "Segoe UI";
        private const int CONTAINER_FONT_SIZE = 9;
        private const int LINE_END_SEGMENT_LENGTH = 6;
        private const int LINE_WIDTH = 2;
        private const int TASK_BORDER_WIDTH = 1;
        private const string TASK_FONT_FAMILY = "Segoe UI";
        private const int TASK_FONT_SIZE = 9;
        #endregion

        #region Constructors

        /// <summary>
        /// ContainerFormat and TaskFormat read the text spaces when they build the text rectangles,
        /// so any change to them must come before those calls.
        /// </summary>
        public DiagramFormat()
        {
            ContainerTextSpace = 40;
            TaskTextSpace = 40;
        }
        #endregion

        #region Properties

        public int ArrowEndSegmentLength
        {
            get;
            set;
        }

        public Pen ArrowPen
        {
            get;
            set;
        }

        public Pen ContainerBorder
        {
            get;
            set;
        }

        public Font ContainerFont
        {
            get;
            set;
        }

        public Brush ContainerFontColor
        {
            get;
            set;
        }

        public RectangleF ContainerHeader
        {
            get;
            set;
        }

        public SolidBrush ContainerHeaderBackground
        {
            get;
            set;
        }

        public RectangleF ContainerPanel
        {
            get;
            set;
        }

        public SolidBrush ContainerPanelBackground
        {
            get;
            set;
        }

        public StringFormat ContainerStringFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Horizontal gap left of the header text, in the same units as the coordinates given to
        /// ContainerFormat; 40 unless changed.
        /// </summary>
        public int ContainerTextSpace
        {
            get;
            set;
        }

        public RectangleF ContainerTextWrap
        {
            get;
            set;
        }

        public int LineEndSegmentLength
        {
            get;
            set;
        }

        public Pen LinePen
        {
            get;
            set;
        }

        public SolidBrush TaskBackground
        {
            get;
            set;
        }

        public Pen TaskBorder
        {
            get;
            set;
        }

        public Font TaskFont
        {
            get;
            set;
        }

        public Brush TaskFontColor
        {
            get;
            set;
        }

        public RectangleF TaskRectangle
        {
            get;
            set;
        }

        public StringFormat TaskStringFormat
        {
            get;
            set;
        }

        public int TaskTextSpace
        {
            get;
            set;
        }

        public RectangleF TaskTextWrap
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets only the task font and a new black brush, so annotations are drawn with the task
        /// font settings; no layout rectangle is touched.
        /// </summary>
        public void AnnotationFormat(string fontInfo)
        {
            TaskFont = new Font(TASK_FONT_FAMILY, TASK_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
            TaskFontColor = new SolidBrush(Color.Black);
        }

        public void ContainerFormat(bool isDisabled, float x, float y, float width, float height, float headerHeight, float panelY)
        {
            // Disabled containers use light gray for both the border and the title text; the
            // static Brushes values are shared and are not created per call.
            if (isDisabled)
            {
                ContainerBorder = new Pen(Color.LightGray, CONTAINER_BORDER_WIDTH);
                ContainerFontColor = Brushes.LightGray;
            }
            else
            {
                ContainerBorder = new Pen(Color.Black, CONTAINER_BORDER_WIDTH);
                ContainerFontColor = Brushes.Black;
            }

            ContainerBorder.Alignment = PenAlignment.Outset;
            ContainerFont = new Font(CONTAINER_FONT_FAMILY, CONTAINER_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
            // LineLimit keeps only whole lines inside the layout rectangle, and the centered line
            // alignment places the title halfway down the header.
            ContainerStringFormat = new StringFormat(StringFormatFlags.LineLimit);
            ContainerStringFormat.LineAlignment = StringAlignment.Center;
            // The header starts at y, while the panel starts at panelY and takes the full height,
            // so the caller decides how panel and header relate.
            ContainerHeader = new RectangleF(x, y, width, headerHeight);
            ContainerPanel = new RectangleF(x, panelY, width, height);
            // The title starts ContainerTextSpace to the right of the left edge: with x = 10,
            // width = 200 and the default 40, the text area runs from 50 and is 160 wide.
            ContainerTextWrap = new RectangleF(x + ContainerTextSpace, y, width - ContainerTextSpace, headerHeight);
            ContainerHeaderBackground = new SolidBrush(Color.WhiteSmoke);
            ContainerPanelBackground = new SolidBrush(Color.White);
        }

        public void LineFormat(string lineType, bool isDashed)
        {
            Color color;

            // Any line type other than the four named ones, null included, is drawn green like
            // Success.
            switch (lineType)
            {
                case "Success":
                    color = Color.Green;
                    break;
                case "Failure":
                    color = Color.Red;
                    break;
                case "Output":
                    color = Color.DarkSlateBlue;
                    break;
                case "Completion":
                    color = Color.Black;
                    break;
                default:
                    color = Color.Green;
                    break;
            }

            // Both pens share the color: the thin one draws the line and the wider one, given an
            // arrow cap below, draws the head.
            LinePen = new Pen(color, LINE_WIDTH);
            ArrowPen = new Pen(color, ARROW_LINE_WIDTH);

            // Only the line pen is dashed; the arrow pen keeps its default solid style.
            if (isDashed)
                LinePen.DashStyle = DashStyle.Dash;
            else
                LinePen.DashStyle = DashStyle.Solid;

            ArrowPen.EndCap = LineCap.ArrowAnchor;
            LineEndSegmentLength = LINE_END_SEGMENT_LENGTH;
            // The arrow segment is one unit longer than the line end segment, 7 against 6.
            ArrowEndSegmentLength = LINE_END_SEGMENT_LENGTH + 1;
        }

        public void TaskFormat(bool isDisabled, float x, float y, float width, float height)
        {
            if (isDisabled)
            {
                TaskBorder = new Pen(Color.LightGray, TASK_BORDER_WIDTH);
                TaskFontColor = Brushes.LightGray;
            }
            else
            {
                TaskBorder = new Pen(Color.Black, TASK_BORDER_WIDTH);
                TaskFontColor = Brushes.Black;
            }

            TaskBorder.Alignment = PenAlignment.Outset;
            TaskFont = new Font(TASK_FONT_FAMILY, TASK_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
            TaskStringFormat = new StringFormat(StringFormatFlags.LineLimit);
            TaskStringFormat.LineAlignment = StringAlignment.Center;
            TaskRectangle = new RectangleF(x, y, width, height);
            // Same inset as the container header: the task text area starts TaskTextSpace to the
            // right of x and keeps the full task height.
            TaskTextWrap = new RectangleF(x + TaskTextSpace, y, width - TaskTextSpace, height);
            TaskBackground = new SolidBrush(Color.WhiteSmoke);
        }
        #endregion
    }
}
