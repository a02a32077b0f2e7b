// Stand-in for Crainiate ERM4's shape and port: a sized, placed element drawn through its stencil with a gradient fill
// and a centred label; ports are docking points on its sides.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crainiate.ERM4
{
    public enum PortOrientation
    {
        Top,
        Right
    }

    public class Shape : Element
    {
        private readonly PortCollection m_ports;

        public Shape()
        {
            Width = 80;
            Height = 40;
            m_ports = new PortCollection(this);
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public PointF Location
        {
            get { return new PointF(X, Y); }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        public PointF Center
        {
            get { return new PointF(X + Width / 2, Y + Height / 2); }
        }

        public SizeF MaximumSize { get; set; }

        public StencilItem StencilItem { get; set; } = new StencilItem();

        public Color GradientColor { get; set; } = Color.White;

        public TextLabel Label { get; set; }

        public Elements Ports
        {
            get { return m_ports; }
        }

        /// <summary>
        /// Scales the size, and the position about the origin (x, y).
        /// </summary>
        public void Scale(float scaleX, float scaleY, float x, float y, bool scaleChildren)
        {
            X = x + (X - x) * scaleX;
            Y = y + (Y - y) * scaleY;
            Width *= scaleX;
            Height *= scaleY;
        }

        internal override RectangleF Bounds
        {
            get { return new RectangleF(X, Y, Width, Height); }
        }

        internal GraphicsPath CreatePath()
        {
            GraphicsPath path = StencilItem.CreatePath(Width, Height);
            using (Matrix move = new Matrix())
            {
                move.Translate(X, Y);
                path.Transform(move);
            }
            return path;
        }

        internal override void Render(Graphics graphics, Font font)
        {
            if (Width <= 0 || Height <= 0)
                return;
            graphics.SmoothingMode = SmoothingMode;
            using (GraphicsPath path = CreatePath())
            using (Brush fill = new LinearGradientBrush(new RectangleF(X, Y - 1, Width, Height + 2),
                       WithOpacity(Color.White, Opacity), WithOpacity(GradientColor, Opacity), LinearGradientMode.Vertical))
            using (Pen border = new Pen(WithOpacity(BorderColor, Opacity), Selected ? 2 : 1))
            {
                graphics.FillPath(fill, path);
                graphics.DrawPath(border, path);
            }
            if (Label != null)
            {
                RectangleF textArea = Bounds;
                textArea.Offset(StencilItem.Label.Offset);
                Label.Render(graphics, font, textArea, Opacity);
            }
            foreach (Port port in m_ports.Values)
            {
                if (port.Visible)
                    port.Render(graphics, font);
            }
        }

        internal override bool Contains(PointF point)
        {
            using (GraphicsPath path = CreatePath())
                return path.IsVisible(point);
        }

        /// <summary>
        /// The shape's ports: adding one docks it to the shape.
        /// </summary>
        private class PortCollection : Elements
        {
            private readonly Shape m_owner;

            internal PortCollection(Shape owner)
            {
                m_owner = owner;
            }

            public override void Add(object key, object value)
            {
                base.Add(key, value);
                Port port = value as Port;
                if (port != null)
                    port.Parent = m_owner;
            }
        }
    }

    public class Port : Element
    {
        public Port(PortOrientation orientation)
        {
            Orientation = orientation;
        }

        public PortOrientation Orientation { get; }

        public Element Parent { get; internal set; }

        /// <summary>
        /// The middle of the parent shape's side the port faces.
        /// </summary>
        internal PointF Location
        {
            get
            {
                Shape shape = Parent as Shape;
                if (shape == null)
                    return PointF.Empty;
                switch (Orientation)
                {
                    case PortOrientation.Top:
                        return new PointF(shape.Center.X, shape.Y);
                    default:
                        return new PointF(shape.X + shape.Width, shape.Center.Y);
                }
            }
        }

        internal override RectangleF Bounds
        {
            get { return new RectangleF(Location.X - 3, Location.Y - 3, 6, 6); }
        }

        internal override void Render(Graphics graphics, Font font)
        {
            using (Pen pen = new Pen(WithOpacity(BorderColor, Opacity)))
                graphics.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
        }

        internal override bool Contains(PointF point)
        {
            return Bounds.Contains(point);
        }
    }
}
