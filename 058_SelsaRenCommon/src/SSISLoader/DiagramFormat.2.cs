/*
 * Builds the GDI+ pens, brushes, fonts, string formats and layout rectangles used to draw a
 * package diagram's containers, tasks, connecting lines and annotations. Each Format method
 * replaces the objects for one kind of item on the shared instance. So a caller formats one item,
 * reads the matching properties and draws before formatting the next, and values from an earlier
 * call stay until they are overwritten. Enabled items get black borders and text, and disabled
 * ones get light gray. TaskFormat and AnnotationFormat write to the same TaskFont and
 * TaskFontColor properties.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SelsaRen.Common.SsisLoader
{
    class DiagramFormat
    {
        #region Constants

        private const int CONTAINER_BORDER_WIDTH = 1;
        private const int TASK_BORDER_WIDTH = 1;

        /// <summary>
        /// Font sizes are in points, since ContainerFormat and TaskFormat build their fonts with
        /// GraphicsUnit.Point.
        /// </summary>
        private const int CONTAINER_FONT_SIZE = 9;
        private const int TASK_FONT_SIZE = 9;

        private const int LINE_WIDTH = 2;
        private const int ARROW_LINE_WIDTH = 4;

        /// <summary>
        /// Length of the short end segment of a connector; LineFormat sets the arrow's end segment
        /// one unit longer, so 6 gives 7.
        /// </summary>
        private const int LINE_END_SEGMENT_LENGTH = 6;

        private const string CONTAINER_FONT_FAMILY = "Segoe UI";
        private const string TASK_FONT_FAMILY = "Segoe UI";

        #endregion

        #region Private Members

        /// <summary>
        /// Horizontal gap, in the same units as the x and width arguments, kept at the left of a
        /// container header or task before its text starts. The format methods read these fields
        /// directly, so a value set before a call shapes that call's text rectangle.
        /// </summary>
        private int m_containerTextSpace;
        private int m_taskTextSpace;

        private int m_lineEndSegmentLength;
        private int m_arrowEndSegmentLength;

        Pen m_containerBorder, m_taskBorder, m_linePen, m_arrowPen;
        StringFormat m_containerStringFormat, m_taskStringFormat;
        Brush m_containerFontColor, m_taskFontColor;
        SolidBrush m_containerHeaderBackground, m_containerPanelBackground, m_taskPanelBackground;

        Font m_containerFont, m_taskFont;

        RectangleF m_containerHeader, m_taskRectangle;
        RectangleF m_containerPanel, m_containerTextWrap, m_taskTextWrap;

        #endregion

        #region Public Properties

        public int ContainerTextSpace
        {
            get { return m_containerTextSpace; }
            set { m_containerTextSpace = value; }
        }

        public int TaskTextSpace
        {
            get { return m_taskTextSpace; }
            set { m_taskTextSpace = value; }
        }

        public int LineEndSegmentLength
        {
            get { return m_lineEndSegmentLength; }
            set { m_lineEndSegmentLength = value; }
        }

        public int ArrowEndSegmentLength
        {
            get { return m_arrowEndSegmentLength; }
            set { m_arrowEndSegmentLength = value; }
        }

        public Pen ContainerBorder
        {
            get { return m_containerBorder; }
            set { m_containerBorder = value; }
        }

        public Pen TaskBorder
        {
            get { return m_taskBorder; }
            set { m_taskBorder = value; }
        }

        public Pen LinePen
        {
            get { return m_linePen; }
            set { m_linePen = value; }
        }

        public Pen ArrowPen
        {
            get { return m_arrowPen; }
            set { m_arrowPen = value; }
        }

        public StringFormat ContainerStringFormat
        {
            get { return m_containerStringFormat; }
            set { m_containerStringFormat = value; }
        }

        public StringFormat TaskStringFormat
        {
            get { return m_taskStringFormat; }
            set { m_taskStringFormat = value; }
        }

        public Brush ContainerFontColor
        {
            get { return m_containerFontColor; }
            set { m_containerFontColor = value; }
        }

        public Brush TaskFontColor
        {
            get { return m_taskFontColor; }
            set { m_taskFontColor = value; }
        }

        public SolidBrush ContainerHeaderBackground
        {
            get { return m_containerHeaderBackground; }
            set { m_containerHeaderBackground = value; }
        }

        public SolidBrush ContainerPanelBackground
        {
            get { return m_containerPanelBackground; }
            set { m_containerPanelBackground = value; }
        }


        public SolidBrush TaskBackground
        {
            get { return m_taskPanelBackground; }
            set { m_taskPanelBackground = value; }
        }

        public Font ContainerFont
        {
            get { return m_containerFont; }
            set { m_containerFont = value; }
        }

        public Font TaskFont
        {
            get { return m_taskFont; }
            set { m_taskFont = value; }
        }

        public RectangleF ContainerHeader
        {
            get { return m_containerHeader; }
            set { m_containerHeader = value; }
        }

        public RectangleF TaskRectangle
        {
            get { return m_taskRectangle; }
            set { m_taskRectangle = value; }
        }

        public RectangleF ContainerPanel
        {
            get { return m_containerPanel; }
            set { m_containerPanel = value; }
        }

        public RectangleF ContainerTextWrap
        {
            get { return m_containerTextWrap; }
            set { m_containerTextWrap = value; }
        }

        public RectangleF TaskTextWrap
        {
            get { return m_taskTextWrap; }
            set { m_taskTextWrap = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both text gaps start at 40. The end-segment lengths stay 0 until LineFormat runs, and
        /// pens, fonts and rectangles stay unset until the matching Format method is called.
        /// </summary>
        public DiagramFormat()
        {
            ContainerTextSpace = 40;
            TaskTextSpace = 40;
        }

        #endregion

        #region Public Methods

        public void ContainerFormat(bool isDisabled, float x, float y, float width, float height, float headerHeight, float panelY)
        {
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

            // Outset asks GDI+ to lay the border stroke outside the shape's edge rather than
            // centred on it.
            ContainerBorder.Alignment = PenAlignment.Outset;

            ContainerFont = new Font(CONTAINER_FONT_FAMILY, CONTAINER_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);

            // LineLimit lays out only whole lines that fit the rectangle, and a LineAlignment of
            // Center centres the text block vertically in the header.
            ContainerStringFormat = new StringFormat(StringFormatFlags.LineLimit);
            ContainerStringFormat.LineAlignment = StringAlignment.Center;

            // Header and panel share x and width. The header starts at y and is headerHeight tall,
            // while the panel starts at panelY and is height tall, so the caller places the panel
            // and nothing here ties it to the header.
            ContainerHeader = new RectangleF(x, y, width, headerHeight);
            ContainerPanel = new RectangleF(x, panelY, width, height);
            // The text rectangle covers only the header, shifted right by the text gap. For
            // example, x = 100, width = 200 and a gap of 40 give a rectangle starting at 140 that
            // is 160 wide; a width below the gap gives a negative width.
            ContainerTextWrap = new RectangleF(x + m_containerTextSpace, y,
                             width - m_containerTextSpace, headerHeight);

            ContainerHeaderBackground = new SolidBrush(Color.WhiteSmoke);
            ContainerPanelBackground = new SolidBrush(Color.White);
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

            // A task has one rectangle, and its text area is shifted right by TaskTextSpace over
            // the task's full height, using the same arithmetic as the container header.
            TaskRectangle = new RectangleF(x, y, width, height);
            TaskTextWrap = new RectangleF(x + m_taskTextSpace, y,
                           width - m_taskTextSpace, height);
            TaskBackground = new SolidBrush(Color.WhiteSmoke);
        }

        public void LineFormat(string lineType, bool isDashed)
        {
            Color lineColor;

            // The match is case-sensitive. Any other value, including null, falls to the default
            // green, the same colour as Success.
            switch (lineType)
            {
                case "Success":
                    lineColor = Color.Green;
                    break;

                case "Failure":
                    lineColor = Color.Red;
                    break;

                case "Output":
                    lineColor = Color.DarkSlateBlue;
                    break;

                case "Completion":
                    lineColor = Color.Black;
                    break;

                default:
                    lineColor = Color.Green;
                    break;
            }

            // The wider arrow pen ends in an arrow cap. Both pens use the colour chosen above, and
            // only the line pen takes the dash style.
            LinePen = new Pen(lineColor, LINE_WIDTH);
            ArrowPen = new Pen(lineColor, ARROW_LINE_WIDTH);

            if (isDashed)
                LinePen.DashStyle = DashStyle.Dash;
            else
                LinePen.DashStyle = DashStyle.Solid;

            ArrowPen.EndCap = LineCap.ArrowAnchor;
            // Both segment lengths are reset on every call, so values set earlier through the
            // properties are overwritten here.
            LineEndSegmentLength = LINE_END_SEGMENT_LENGTH;
            ArrowEndSegmentLength = LINE_END_SEGMENT_LENGTH + 1;
        }

        public void AnnotationFormat(string fontInfo)
        {
            // Sets the task font and a black text colour, leaving the task border, background and
            // rectangles as TaskFormat last stored them.
            TaskFont = new Font(TASK_FONT_FAMILY, TASK_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
            TaskFontColor = new SolidBrush(Color.Black);
        }


        #endregion
    }
}
