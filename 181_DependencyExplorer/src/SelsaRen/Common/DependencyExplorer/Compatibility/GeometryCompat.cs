/*
 * Extension helpers for yWorks geometry: conversions from rectangles and points to size and point
 * values, rounding of a point, and copying of the stored values from one rectangle into a mutable
 * one.
 */
using System;
using yWorks.Geometry;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class GeometryCompat
    {
        public static SizeD ToSize(this IRectangle rect)
        {
            return rect.ToSizeD();
        }

        public static SizeD ToSize(this IOrientedRectangle rect)
        {
            return rect.ToSizeD();
        }

        public static IRectangle ToRectangle(this RectD rectd)
        {
            return rectd;
        }

        /// <summary>
        /// Math.Round without a mode rounds halves to even, so (2.5, 3.5) becomes (2, 4) and (-1.5,
        /// 0.4) becomes (-2, 0).
        /// </summary>
        public static PointD GetRounded(this PointD point)
        {
            return new PointD(Math.Round(point.X), Math.Round(point.Y));
        }

        /// <summary>
        /// Copies anchor, size and up vector field by field onto the existing object, so every
        /// holder of a reference to mutable sees r's values afterwards.
        /// </summary>
        public static void Set(this OrientedRectangle mutable, IOrientedRectangle r)
        {
            mutable.AnchorX = r.AnchorX;
            mutable.AnchorY = r.AnchorY;
            mutable.Width = r.Width;
            mutable.Height = r.Height;
            mutable.UpX = r.UpX;
            mutable.UpY = r.UpY;
        }

        public static void Set(this MutableRectangle mutable, IRectangle r)
        {
            mutable.X = r.X;
            mutable.Y = r.Y;
            mutable.Width = r.Width;
            mutable.Height = r.Height;
        }

        public static PointD ToPoint(this IPoint p)
        {
            return p.ToPointD();
        }
        
        public static void SetSize(this OrientedRectangle rect, SizeD size)
        {
            rect.Width = size.Width;
            rect.Height = size.Height;
        }

    }
}
