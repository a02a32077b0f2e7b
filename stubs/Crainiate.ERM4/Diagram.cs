// Stand-in for Crainiate ERM4's diagram control: a scrolling, zooming WinForms control that draws its lines and shapes,
// selects and drags them with the mouse, shows their tooltips, and renders them to images.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Crainiate.ERM4
{
    public enum SaveFormat
    {
        BMP,
        GIF,
        JPG,
        PNG
    }

    public interface IContainer
    {
        Elements Shapes { get; }

        Elements Lines { get; }
    }

    public class Diagram : ScrollableControl, IContainer
    {
        private Elements m_shapes = new Elements();
        private Elements m_lines = new Elements();
        private float m_zoom = 100;
        private Size m_diagramSize = new Size(800, 600);
        private int m_suspended;
        private Shape m_dragged;
        private Point m_dragFrom;
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_toolTipText;

        public Diagram()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Runtime = new Runtime();
            Render = new Render(this);
            RenderDesign = new Render(this);
            RenderPaged = new Render(this);
            BackColor = Color.White;
        }

        public event EventHandler SelectedChanged;

        public event MouseEventHandler ElementMouseUp;

        public Elements Shapes
        {
            get { return m_shapes; }
            set { m_shapes = value ?? new Elements(); Invalidate(); }
        }

        public Elements Lines
        {
            get { return m_lines; }
            set { m_lines = value ?? new Elements(); Invalidate(); }
        }

        public Runtime Runtime { get; }

        /// <summary>
        /// The renderer that draws the diagram to a bitmap.
        /// </summary>
        public Render Render { get; }

        /// <summary>
        /// The settings of the on-screen drawing (DrawGrid).
        /// </summary>
        public Render RenderDesign { get; }

        /// <summary>
        /// The settings of the paged drawing (Paged).
        /// </summary>
        public Render RenderPaged { get; }

        public bool Paged { get; set; }

        public Element DragElement { get; set; }

        public Color GridColor { get; set; } = Color.Silver;

        public Size GridSize { get; set; } = new Size(20, 20);

        public SizeF PageLineSize { get; set; }

        public SizeF Spacing { get; set; }

        public Color WorkspaceColor { get; set; } = SystemColors.AppWorkspace;

        /// <summary>
        /// Zoom in percent.
        /// </summary>
        public virtual float Zoom
        {
            get { return m_zoom; }
            set
            {
                m_zoom = value > 0 ? value : 1;
                UpdateScrollSize();
                Invalidate();
            }
        }

        public Size DiagramSize
        {
            get { return m_diagramSize; }
            set
            {
                m_diagramSize = value;
                UpdateScrollSize();
                Invalidate();
            }
        }

        public bool Suspended
        {
            get { return m_suspended > 0; }
        }

        public void Suspend()
        {
            m_suspended++;
        }

        public void Resume()
        {
            if (m_suspended > 0)
                m_suspended--;
            if (m_suspended == 0)
                Invalidate();
        }

        public override void Refresh()
        {
            if (!Suspended)
                base.Refresh();
        }

        public void Clear()
        {
            m_shapes.Clear();
            m_lines.Clear();
            Invalidate();
        }

        public Elements SelectedShapes()
        {
            return Selected(m_shapes);
        }

        public Elements SelectedLines()
        {
            return Selected(m_lines);
        }

        private static Elements Selected(Elements elements)
        {
            Elements selected = new Elements();
            foreach (DictionaryEntry entry in elements)
            {
                Element element = entry.Value as Element;
                if (element != null && element.Selected)
                    selected.Add(entry.Key, element);
            }
            return selected;
        }

        /// <summary>
        /// The visible element under the mouse (shapes before lines), or null.
        /// </summary>
        public Element ElementFromPoint(MouseEventArgs e)
        {
            PointF point = ToDiagram(e.Location);
            foreach (Element shape in m_shapes.Values)
            {
                if (shape.Visible && shape.Contains(point))
                    return shape;
            }
            foreach (Element line in m_lines.Values)
            {
                if (line.Visible && line.Contains(point))
                    return line;
            }
            return null;
        }

        /// <summary>
        /// Scrolls so that the element is in the middle of the view.
        /// </summary>
        public void ScrollToElement(Element element)
        {
            RectangleF bounds = element.Bounds;
            float scale = m_zoom / 100;
            AutoScrollPosition = new Point((int)((bounds.X + bounds.Width / 2) * scale - ClientSize.Width / 2),
                (int)((bounds.Y + bounds.Height / 2) * scale - ClientSize.Height / 2));
            Invalidate();
        }

        /// <summary>
        /// Saves the whole diagram, at the current zoom, as an image.
        /// </summary>
        public void Save(string path, SaveFormat format)
        {
            using (Bitmap bitmap = RenderWhole())
                bitmap.Save(path, ToImageFormat(format));
        }

        public void Save(Stream stream, SaveFormat format)
        {
            using (Bitmap bitmap = RenderWhole())
                bitmap.Save(stream, ToImageFormat(format));
        }

        protected virtual void OnSelectedChanged()
        {
            if (SelectedChanged != null)
                SelectedChanged(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(WorkspaceColor);
            float scale = m_zoom / 100;
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            e.Graphics.ScaleTransform(scale, scale);
            e.Graphics.FillRectangle(Brushes.White, 0, 0, m_diagramSize.Width, m_diagramSize.Height);
            if (RenderDesign.DrawGrid)
                Render.DrawGridLines(e.Graphics, GridColor, GridSize, m_diagramSize);
            Render.DrawElements(e.Graphics, Font, m_shapes.Values, m_lines.Values);
            e.Graphics.ResetTransform();
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Element hit = ElementFromPoint(e);
            if ((ModifierKeys & Keys.Control) == 0)
            {
                foreach (Element element in m_shapes.Values)
                    element.Selected = false;
                foreach (Element element in m_lines.Values)
                    element.Selected = false;
            }
            if (hit != null)
                hit.Selected = true;
            m_dragged = e.Button == MouseButtons.Left && hit is Shape && hit.AllowMove ? (Shape)hit : null;
            m_dragFrom = e.Location;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragged != null)
            {
                float scale = m_zoom / 100;
                m_dragged.X += (e.X - m_dragFrom.X) / scale;
                m_dragged.Y += (e.Y - m_dragFrom.Y) / scale;
                m_dragFrom = e.Location;
                Invalidate();
                return;
            }
            Element hit = ElementFromPoint(e);
            string text = hit != null ? hit.Tooltip : null;
            if (text != m_toolTipText)
            {
                m_toolTipText = text;
                m_toolTip.SetToolTip(this, text);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragged = null;
            if (ElementMouseUp != null && ElementFromPoint(e) != null)
                ElementMouseUp(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_toolTip.Dispose();
            base.Dispose(disposing);
        }

        internal Bitmap RenderWhole()
        {
            float scale = m_zoom / 100;
            Bitmap bitmap = new Bitmap(Math.Max(1, (int)(m_diagramSize.Width * scale)), Math.Max(1, (int)(m_diagramSize.Height * scale)));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.ScaleTransform(scale, scale);
                Render.DrawElements(graphics, Font, m_shapes.Values, m_lines.Values);
            }
            return bitmap;
        }

        private PointF ToDiagram(Point point)
        {
            float scale = m_zoom / 100;
            return new PointF((point.X - AutoScrollPosition.X) / scale, (point.Y - AutoScrollPosition.Y) / scale);
        }

        private void UpdateScrollSize()
        {
            AutoScrollMinSize = new Size((int)(m_diagramSize.Width * m_zoom / 100), (int)(m_diagramSize.Height * m_zoom / 100));
        }

        private static ImageFormat ToImageFormat(SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.BMP:
                    return ImageFormat.Bmp;
                case SaveFormat.GIF:
                    return ImageFormat.Gif;
                case SaveFormat.PNG:
                    return ImageFormat.Png;
                default:
                    return ImageFormat.Jpeg;
            }
        }
    }
}

namespace Crainiate.ERM4.Flowcharting
{
    public class Flowchart : Diagram
    {
    }
}
