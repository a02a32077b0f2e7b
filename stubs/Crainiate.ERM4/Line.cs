// Stand-in for Crainiate ERM4's lines: a link joins two shapes (drawn between their outlines, arrow at the end), a
// connector joins two ports (drawn as a loop when both are on one shape); each may carry a label.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crainiate.ERM4
{
    /// <summary>
    /// One end of a line: docked to a shape or a port, or free at a location.
    /// </summary>
    public class Origin
    {
        private PointF m_location;

        internal Origin(Element docked)
        {
            DockedElement = docked;
        }

        public bool AllowMove { get; set; } = true;

        public Element DockedElement { get; }

        public Shape Shape
        {
            get { return DockedElement as Shape; }
        }

        public Port Port
        {
            get { return DockedElement as Port; }
        }

        /// <summary>
        /// The centre of the docked shape, the docked port's point, or the point set.
        /// </summary>
        public PointF Location
        {
            get
            {
                if (Shape != null)
                    return Shape.Center;
                if (Port != null)
                    return Port.Location;
                return m_location;
            }
            set { m_location = value; }
        }
    }

    public abstract class Line : Element
    {
        protected Line(Element start, Element end)
        {
            Start = new Origin(start);
            End = new Origin(end);
        }

        public Origin Start { get; }

        public Origin End { get; }

        public TextLabel Label { get; set; }

        internal void RenderLabel(Graphics graphics, Font font, PointF at)
        {
            if (Label == null)
                return;
            Label.Render(graphics, font, new RectangleF(at.X - 100, at.Y - 20, 200, 40), Opacity);
        }

        protected static float Distance(PointF point, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float length = dx * dx + dy * dy;
            float t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / length));
            float px = a.X + t * dx - point.X, py = a.Y + t * dy - point.Y;
            return (float)Math.Sqrt(px * px + py * py);
        }
    }

    public class Link : Line
    {
        public Link(Shape start, Shape end)
            : base(start, end)
        {
        }

        /// <summary>
        /// The points where the line between the two ends leaves the start shape and enters the end shape.
        /// </summary>
        internal void GetEnds(out PointF from, out PointF to)
        {
            PointF a = Start.Location, b = End.Location;
            from = Start.Shape != null ? Edge(Start.Shape, a, b) : a;
            to = End.Shape != null ? Edge(End.Shape, b, a) : b;
        }

        /// <summary>
        /// The last point inside the shape on the way from inside to outside (halving the segment).
        /// </summary>
        private static PointF Edge(Shape shape, PointF inside, PointF outside)
        {
            using (GraphicsPath path = shape.CreatePath())
            {
                if (path.IsVisible(outside))
                    return inside;
                PointF a = inside, b = outside;
                for (int i = 0; i < 20; i++)
                {
                    PointF m = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
                    if (path.IsVisible(m))
                        a = m;
                    else
                        b = m;
                }
                return b;
            }
        }

        internal override RectangleF Bounds
        {
            get
            {
                PointF a, b;
                GetEnds(out a, out b);
                return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            }
        }

        internal override void Render(Graphics graphics, Font font)
        {
            PointF a, b;
            GetEnds(out a, out b);
            graphics.SmoothingMode = SmoothingMode;
            using (Pen pen = new Pen(WithOpacity(BorderColor, Opacity), Selected ? 2 : 1))
            {
                pen.CustomEndCap = new AdjustableArrowCap(4, 5);
                graphics.DrawLine(pen, a, b);
            }
            RenderLabel(graphics, font, new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2));
        }

        internal override bool Contains(PointF point)
        {
            PointF a, b;
            GetEnds(out a, out b);
            return Distance(point, a, b) <= 4;
        }
    }

    public class Connector : Line
    {
        public Connector(Port start, Port end)
            : base(start, end)
        {
        }

        /// <summary>
        /// The loop's curve: out from the start port and back into the end port, bulging away from the shape.
        /// </summary>
        private PointF[] Curve()
        {
            PointF a = Start.Location, b = End.Location;
            PointF c1 = Away(Start.Port, a), c2 = Away(End.Port, b);
            return new PointF[] { a, c1, c2, b };
        }

        private static PointF Away(Port port, PointF point)
        {
            const float reach = 40;
            if (port != null && port.Orientation == PortOrientation.Right)
                return new PointF(point.X + reach, point.Y);
            return new PointF(point.X, point.Y - reach);
        }

        internal override RectangleF Bounds
        {
            get
            {
                PointF[] p = Curve();
                float left = p[0].X, top = p[0].Y, right = p[0].X, bottom = p[0].Y;
                foreach (PointF q in p)
                {
                    left = Math.Min(left, q.X);
                    top = Math.Min(top, q.Y);
                    right = Math.Max(right, q.X);
                    bottom = Math.Max(bottom, q.Y);
                }
                return RectangleF.FromLTRB(left, top, right, bottom);
            }
        }

        internal override void Render(Graphics graphics, Font font)
        {
            PointF[] p = Curve();
            graphics.SmoothingMode = SmoothingMode;
            using (Pen pen = new Pen(WithOpacity(BorderColor, Opacity), Selected ? 2 : 1))
            {
                pen.CustomEndCap = new AdjustableArrowCap(4, 5);
                graphics.DrawBezier(pen, p[0], p[1], p[2], p[3]);
            }
            RenderLabel(graphics, font, new PointF((p[1].X + p[2].X) / 2, (p[1].Y + p[2].Y) / 2));
        }

        internal override bool Contains(PointF point)
        {
            PointF[] p = Curve();
            return Distance(point, p[0], p[1]) <= 4 || Distance(point, p[1], p[2]) <= 4 || Distance(point, p[2], p[3]) <= 4;
        }
    }
}
