// Stand-in for Crainiate ERM4's stencils: a stencil item draws a shape's outline for a given size; the basic stencil
// hands out its items by name (ellipse, rounded rectangle, diamond, octagon, triangles).
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Crainiate.ERM4
{
    public class StencilItem
    {
        private TextLabel m_label = new TextLabel();

        /// <summary>
        /// Label settings of shapes drawn with this stencil (its Offset moves their text).
        /// </summary>
        public TextLabel Label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        /// <summary>
        /// The outline for a shape of the given size, from (0, 0). The base draws a rectangle.
        /// </summary>
        public virtual GraphicsPath Draw(float width, float height)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(new RectangleF(0, 0, width, height));
            return path;
        }

        /// <summary>
        /// Called after Draw each time a shape's outline is made.
        /// </summary>
        protected internal virtual void OnDrawShape(GraphicsPath path, float width, float height)
        {
        }

        internal GraphicsPath CreatePath(float width, float height)
        {
            GraphicsPath path = Draw(width, height);
            OnDrawShape(path, width, height);
            return path;
        }
    }

    /// <summary>
    /// A stencil item whose outline is a polygon or ellipse given in a 1 by 1 box.
    /// </summary>
    internal class FigureStencilItem : StencilItem
    {
        private readonly PointF[] m_points;
        private readonly bool m_ellipse;
        private readonly bool m_rounded;

        internal FigureStencilItem(PointF[] points, bool ellipse, bool rounded)
        {
            m_points = points;
            m_ellipse = ellipse;
            m_rounded = rounded;
        }

        public override GraphicsPath Draw(float width, float height)
        {
            GraphicsPath path = new GraphicsPath();
            if (m_ellipse)
            {
                path.AddEllipse(0, 0, width, height);
            }
            else if (m_rounded)
            {
                float r = Math.Max(1, Math.Min(width, height) / 4);
                path.AddArc(0, 0, 2 * r, 2 * r, 180, 90);
                path.AddArc(width - 2 * r, 0, 2 * r, 2 * r, 270, 90);
                path.AddArc(width - 2 * r, height - 2 * r, 2 * r, 2 * r, 0, 90);
                path.AddArc(0, height - 2 * r, 2 * r, 2 * r, 90, 90);
                path.CloseFigure();
            }
            else
            {
                PointF[] points = new PointF[m_points.Length];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointF(m_points[i].X * width, m_points[i].Y * height);
                path.AddPolygon(points);
            }
            return path;
        }

        internal static StencilItem Polygon(params float[] xy)
        {
            PointF[] points = new PointF[xy.Length / 2];
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF(xy[2 * i], xy[2 * i + 1]);
            return new FigureStencilItem(points, false, false);
        }
    }

    public class BasicStencil
    {
        private readonly Hashtable m_items = new Hashtable(StringComparer.OrdinalIgnoreCase);

        public BasicStencil()
        {
            m_items["Rectangle"] = new StencilItem();
            m_items["Ellipse"] = new FigureStencilItem(null, true, false);
            m_items["RoundedRectangle"] = new FigureStencilItem(null, false, true);
            m_items["Diamond"] = FigureStencilItem.Polygon(0.5F, 0, 1, 0.5F, 0.5F, 1, 0, 0.5F);
            m_items["Octagon"] = FigureStencilItem.Polygon(0.3F, 0, 0.7F, 0, 1, 0.3F, 1, 0.7F, 0.7F, 1, 0.3F, 1, 0, 0.7F, 0, 0.3F);
            m_items["RightTriangle"] = FigureStencilItem.Polygon(0, 0, 1, 0.5F, 0, 1);
            m_items["LeftTriangle"] = FigureStencilItem.Polygon(1, 0, 1, 1, 0, 0.5F);
            m_items["TopTriangle"] = FigureStencilItem.Polygon(0.5F, 0, 1, 1, 0, 1);
            m_items["BottomTriangle"] = FigureStencilItem.Polygon(0, 0, 1, 0, 0.5F, 1);
        }

        /// <summary>
        /// The item named by the value (a rectangle for names it does not hold).
        /// </summary>
        public StencilItem this[Enum type]
        {
            get
            {
                StencilItem item = m_items[type.ToString()] as StencilItem;
                return item ?? (StencilItem)m_items["Rectangle"];
            }
        }
    }
}

namespace Crainiate.ERM4.Flowcharting
{
    public enum FlowchartStencilType
    {
        Terminator
    }

    public class FlowchartStencil
    {
        public StencilItem this[FlowchartStencilType type]
        {
            get { return new TerminatorStencilItem(); }
        }

        /// <summary>
        /// A rectangle with half-round ends.
        /// </summary>
        private class TerminatorStencilItem : StencilItem
        {
            public override GraphicsPath Draw(float width, float height)
            {
                GraphicsPath path = new GraphicsPath();
                float d = Math.Min(height, width);
                path.AddArc(0, 0, d, height, 90, 180);
                path.AddArc(width - d, 0, d, height, 270, 180);
                path.CloseFigure();
                return path;
            }
        }
    }
}
