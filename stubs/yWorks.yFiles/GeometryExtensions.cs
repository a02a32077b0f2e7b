// Stand-in for the yFiles graph library: the geometry helpers on rectangles and points.
using System;

namespace yWorks.Geometry
{
    public static class GeometryExtensions
    {
        public static PointD GetTopLeft(this IRectangle r) => new PointD(r.X, r.Y);

        public static PointD GetTopRight(this IRectangle r) => new PointD(r.X + r.Width, r.Y);

        public static PointD GetBottomLeft(this IRectangle r) => new PointD(r.X, r.Y + r.Height);

        public static PointD GetBottomRight(this IRectangle r) => new PointD(r.X + r.Width, r.Y + r.Height);

        public static PointD GetCenter(this IRectangle r) => new PointD(r.X + r.Width / 2, r.Y + r.Height / 2);

        public static RectD ToRectD(this IRectangle r) => new RectD(r.X, r.Y, r.Width, r.Height);

        public static SizeD ToSizeD(this ISize s) => new SizeD(s.Width, s.Height);

        public static PointD ToPointD(this IPoint p) => new PointD(p.X, p.Y);

        public static PointD GetAnchorLocation(this IOrientedRectangle r) => new PointD(r.AnchorX, r.AnchorY);

        /// <summary>
        /// The bounds of an oriented rectangle (upright boxes only: the anchor is the lower left corner).
        /// </summary>
        public static RectD GetBounds(this IOrientedRectangle r) => new RectD(r.AnchorX, r.AnchorY - r.Height, r.Width, r.Height);

        internal static void Set(this MutableRectangle r, RectD rect)
        {
            r.X = rect.X;
            r.Y = rect.Y;
            r.Width = rect.Width;
            r.Height = rect.Height;
        }

        public static RectD ToRectD(this System.Drawing.RectangleF r) => new RectD(r.X, r.Y, r.Width, r.Height);
    }
}
