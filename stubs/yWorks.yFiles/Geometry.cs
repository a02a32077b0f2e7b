// Stand-in for the yFiles graph library: points, sizes, rectangles, insets and paths.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace yWorks.Geometry
{
    public interface IPoint
    {
        double X { get; }

        double Y { get; }
    }

    public interface ISize
    {
        double Width { get; }

        double Height { get; }
    }

    public interface IRectangle : IPoint, ISize
    {
    }

    public interface IOrientedRectangle : ISize
    {
        double AnchorX { get; }

        double AnchorY { get; }

        double UpX { get; }

        double UpY { get; }
    }

    public struct PointD : IPoint
    {
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public static PointD operator +(PointD a, PointD b) => new PointD(a.X + b.X, a.Y + b.Y);

        public static PointD operator -(PointD a, PointD b) => new PointD(a.X - b.X, a.Y - b.Y);

        public static PointD operator *(PointD a, double f) => new PointD(a.X * f, a.Y * f);

        public static bool operator ==(PointD a, PointD b) => a.X == b.X && a.Y == b.Y;

        public static bool operator !=(PointD a, PointD b) => !(a == b);

        public override bool Equals(object obj) => obj is PointD p && p == this;

        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode();

        public double DistanceTo(PointD other) => Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y));

        public double VectorLength => Math.Sqrt(X * X + Y * Y);

        public PointD Normalized
        {
            get
            {
                double length = VectorLength;
                return length == 0 ? this : new PointD(X / length, Y / length);
            }
        }

        public PointF ToPointF() => new PointF((float) X, (float) Y);

        public static implicit operator PointD(PointF p) => new PointD(p.X, p.Y);

        public static implicit operator PointF(PointD p) => p.ToPointF();

        public override string ToString() => X + ";" + Y;
    }

    public struct SizeD : ISize
    {
        public SizeD(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public bool IsEmpty => Width <= 0 || Height <= 0;

        public static SizeD Empty => new SizeD(0, 0);

        public static implicit operator SizeD(SizeF s) => new SizeD(s.Width, s.Height);

        public static implicit operator SizeF(SizeD s) => new SizeF((float) s.Width, (float) s.Height);
    }

    public struct InsetsD
    {
        public InsetsD(double all) : this(all, all, all, all)
        {
        }

        public InsetsD(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }

        public double Top { get; }

        public double Right { get; }

        public double Bottom { get; }

        public double HorizontalInsets => Left + Right;

        public double VerticalInsets => Top + Bottom;
    }

    public struct RectD : IRectangle
    {
        public RectD(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public RectD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public RectD(PointD p1, PointD p2) : this(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y))
        {
        }

        public static RectD Empty => new RectD(0, 0, -1, -1);

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public bool IsEmpty => Width < 0 || Height < 0;

        public double MinX => X;

        public double MinY => Y;

        public double MaxX => X + Width;

        public double MaxY => Y + Height;

        public double CenterX => X + Width / 2;

        public double CenterY => Y + Height / 2;

        public PointD Center => new PointD(CenterX, CenterY);

        public PointD TopLeft => new PointD(X, Y);

        public PointD TopRight => new PointD(MaxX, Y);

        public PointD BottomLeft => new PointD(X, MaxY);

        public PointD BottomRight => new PointD(MaxX, MaxY);

        public SizeD Size => new SizeD(Width, Height);

        public bool Contains(PointD p) => !IsEmpty && p.X >= X && p.X <= MaxX && p.Y >= Y && p.Y <= MaxY;

        public bool Contains(IRectangle r) => !IsEmpty && r.X >= X && r.Y >= Y && r.X + r.Width <= MaxX && r.Y + r.Height <= MaxY;

        public bool Intersects(RectD r) => !IsEmpty && !r.IsEmpty && r.X <= MaxX && r.MaxX >= X && r.Y <= MaxY && r.MaxY >= Y;

        public RectD GetEnlarged(double size) => new RectD(X - size, Y - size, Width + 2 * size, Height + 2 * size);

        public RectD GetEnlarged(InsetsD insets) => new RectD(X - insets.Left, Y - insets.Top, Width + insets.HorizontalInsets, Height + insets.VerticalInsets);

        public static RectD Add(RectD a, RectD b)
        {
            if (a.IsEmpty)
                return b;
            if (b.IsEmpty)
                return a;
            double x = Math.Min(a.X, b.X), y = Math.Min(a.Y, b.Y);
            return new RectD(x, y, Math.Max(a.MaxX, b.MaxX) - x, Math.Max(a.MaxY, b.MaxY) - y);
        }

        public static RectD FromCenter(PointD center, SizeD size) => new RectD(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height);

        public static implicit operator RectD(RectangleF r) => new RectD(r.X, r.Y, r.Width, r.Height);

        public static explicit operator RectangleF(RectD r) => r.ToRectangleF();

        public RectangleF ToRectangleF() => new RectangleF((float) X, (float) Y, (float) Width, (float) Height);
    }

    /// <summary>
    /// A rectangle whose bounds can be changed; a node's layout.
    /// </summary>
    public class MutableRectangle : IRectangle
    {
        public MutableRectangle()
        {
        }

        public MutableRectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public MutableRectangle(RectD rect) : this(rect.X, rect.Y, rect.Width, rect.Height)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public class OrientedRectangle : IOrientedRectangle
    {
        public OrientedRectangle()
        {
            UpY = -1;
        }

        public OrientedRectangle(IRectangle rect) : this()
        {
            AnchorX = rect.X;
            AnchorY = rect.Y + rect.Height;
            Width = rect.Width;
            Height = rect.Height;
        }

        public double AnchorX { get; set; }

        public double AnchorY { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double UpX { get; set; }

        public double UpY { get; set; }
    }

    public struct Tangent
    {
        public Tangent(PointD point, PointD vector)
        {
            Point = point;
            Vector = vector;
        }

        public PointD Point { get; }

        public PointD Vector { get; }
    }

    public enum MatrixOrder
    {
        Prepend,
        Append
    }

    /// <summary>
    /// An affine transform of world coordinates.
    /// </summary>
    public class Matrix2D
    {
        internal Matrix Matrix = new Matrix();

        public void Reset() => Matrix.Reset();

        public void Translate(PointD delta) => Translate(delta, MatrixOrder.Prepend);

        public void Translate(PointD delta, MatrixOrder order) => Matrix.Translate((float) delta.X, (float) delta.Y, Order(order));

        /// <summary>
        /// Rotates by theta radians.
        /// </summary>
        public void Rotate(double theta) => Rotate(theta, MatrixOrder.Prepend);

        public void Rotate(double theta, MatrixOrder order) => Matrix.Rotate((float) (theta * 180 / Math.PI), Order(order));

        public void Scale(double x, double y) => Matrix.Scale((float) x, (float) y);

        public PointD Transform(PointD p)
        {
            var points = new[] { p.ToPointF() };
            Matrix.TransformPoints(points);
            return points[0];
        }

        private static System.Drawing.Drawing2D.MatrixOrder Order(MatrixOrder order) => order == MatrixOrder.Append ? System.Drawing.Drawing2D.MatrixOrder.Append : System.Drawing.Drawing2D.MatrixOrder.Prepend;
    }

    /// <summary>
    /// A path of lines and curves in world coordinates, kept as its drawing operations.
    /// </summary>
    public enum PathType
    {
        MoveTo,
        LineTo,
        QuadTo,
        CubicTo,
        Close
    }

    public class GeneralPath
    {
        internal enum OpType
        {
            MoveTo,
            LineTo,
            CubicTo,
            Close,
            Path
        }

        internal class Op
        {
            public OpType Type;
            public PointD[] Points;
            public GraphicsPath Path;
        }

        internal readonly List<Op> Ops = new List<Op>();

        public GeneralPath()
        {
        }

        public GeneralPath(int capacity)
        {
        }

        public bool IsEmpty => Ops.Count == 0;

        /// <summary>
        /// The number of path elements.
        /// </summary>
        public int Count => Ops.Count;

        public PathCursor CreateCursor() => new PathCursor(this);

        /// <summary>
        /// Drops the elements before the cursor's; the cursor's element becomes the path's MoveTo.
        /// </summary>
        public void CropBefore(PathCursor cursor)
        {
            int index = Math.Max(0, Math.Min(cursor.Index, Ops.Count));
            Ops.RemoveRange(0, index);
            if (Ops.Count > 0 && Ops[0].Points != null && Ops[0].Points.Length > 0)
                Ops[0] = new Op { Type = OpType.MoveTo, Points = new[] { Ops[0].Points[Ops[0].Points.Length - 1] } };
        }

        /// <summary>
        /// Drops the elements after the cursor's.
        /// </summary>
        public void CropAfter(PathCursor cursor)
        {
            int index = cursor.Index + 1;
            if (index >= 0 && index < Ops.Count)
                Ops.RemoveRange(index, Ops.Count - index);
        }

        /// <summary>
        /// Walks the elements of a path, forwards or backwards, starting before the first.
        /// </summary>
        public class PathCursor
        {
            private readonly GeneralPath m_path;

            internal PathCursor(GeneralPath path)
            {
                m_path = path;
                Index = -1;
            }

            internal int Index { get; private set; }

            public bool MoveNext()
            {
                if (Index + 1 >= m_path.Ops.Count)
                    return false;
                Index++;
                return true;
            }

            public bool MovePrevious()
            {
                if (Index <= 0)
                    return false;
                Index--;
                return true;
            }

            public bool ToLast()
            {
                Index = m_path.Ops.Count - 1;
                return Index >= 0;
            }

            /// <summary>
            /// Writes the end point of the current element into coordinates[0] and [1] and tells its type.
            /// </summary>
            public PathType GetCurrentEndPoint(double[] coordinates)
            {
                Op op = m_path.Ops[Index];
                if (op.Points != null && op.Points.Length > 0)
                {
                    PointD end = op.Points[op.Points.Length - 1];
                    coordinates[0] = end.X;
                    coordinates[1] = end.Y;
                }
                switch (op.Type)
                {
                    case OpType.MoveTo: return PathType.MoveTo;
                    case OpType.LineTo: return PathType.LineTo;
                    case OpType.CubicTo: return PathType.CubicTo;
                    default: return PathType.Close;
                }
            }
        }

        public void Clear() => Ops.Clear();

        public void MoveTo(double x, double y) => MoveTo(new PointD(x, y));

        public void MoveTo(PointD p) => Ops.Add(new Op { Type = OpType.MoveTo, Points = new[] { p } });

        public void MoveTo(IPoint p) => MoveTo(p.ToPointD());

        public void LineTo(double x, double y) => LineTo(new PointD(x, y));

        public void LineTo(PointD p) => Ops.Add(new Op { Type = OpType.LineTo, Points = new[] { p } });

        public void LineTo(IPoint p) => LineTo(p.ToPointD());

        public void QuadTo(double cx, double cy, double x, double y) => QuadTo(new PointD(cx, cy), new PointD(x, y));

        public void QuadTo(PointD c, PointD p)
        {
            PointD last = LastPoint;
            CubicTo(last + (c - last) * (2.0 / 3), p + (c - p) * (2.0 / 3), p);
        }

        public void CubicTo(double c1x, double c1y, double c2x, double c2y, double x, double y) => CubicTo(new PointD(c1x, c1y), new PointD(c2x, c2y), new PointD(x, y));

        public void CubicTo(PointD c1, PointD c2, PointD p) => Ops.Add(new Op { Type = OpType.CubicTo, Points = new[] { c1, c2, p } });

        public void Close() => Ops.Add(new Op { Type = OpType.Close });

        public void AppendEllipse(RectD bounds, bool connect)
        {
            var path = new GraphicsPath();
            path.AddEllipse(bounds.ToRectangleF());
            Append(path, connect);
        }

        public void AppendRectangle(IRectangle bounds) => AppendRectangle(bounds.ToRectD(), false);

        public void AppendRectangle(RectD bounds, bool connect)
        {
            MoveTo(bounds.TopLeft);
            LineTo(bounds.TopRight);
            LineTo(bounds.BottomRight);
            LineTo(bounds.BottomLeft);
            Close();
        }

        public void Append(GraphicsPath path, bool connect)
        {
            if (path != null)
                Ops.Add(new Op { Type = OpType.Path, Path = (GraphicsPath) path.Clone() });
        }

        public void Append(GeneralPath path, bool connect)
        {
            if (path != null)
                Ops.AddRange(path.Ops);
        }

        public void Transform(Matrix2D matrix)
        {
            foreach (Op op in Ops)
            {
                if (op.Points != null)
                    op.Points = op.Points.Select(matrix.Transform).ToArray();
                else if (op.Path != null)
                    op.Path.Transform(matrix.Matrix);
            }
        }

        internal PointD LastPoint
        {
            get
            {
                for (int i = Ops.Count - 1; i >= 0; i--)
                    if (Ops[i].Points != null)
                        return Ops[i].Points[Ops[i].Points.Length - 1];
                return new PointD();
            }
        }

        public RectD GetBounds()
        {
            using (GraphicsPath path = CreatePath())
                return path.PointCount == 0 ? RectD.Empty : (RectD) path.GetBounds();
        }

        public bool AreaContains(PointD p)
        {
            using (GraphicsPath path = CreatePath())
                return path.PointCount > 0 && path.IsVisible(p.ToPointF());
        }

        public bool PathContains(PointD p, double epsilon)
        {
            using (GraphicsPath path = CreatePath())
            {
                if (path.PointCount == 0)
                    return false;
                using (var pen = new Pen(Color.Black, (float) Math.Max(epsilon * 2, 1)))
                    return path.IsOutlineVisible(p.ToPointF(), pen);
            }
        }

        public GraphicsPath CreatePath()
        {
            var path = new GraphicsPath();
            PointD last = new PointD();
            foreach (Op op in Ops)
            {
                switch (op.Type)
                {
                    case OpType.MoveTo:
                        path.StartFigure();
                        last = op.Points[0];
                        break;
                    case OpType.LineTo:
                        path.AddLine(last.ToPointF(), op.Points[0].ToPointF());
                        last = op.Points[0];
                        break;
                    case OpType.CubicTo:
                        path.AddBezier(last.ToPointF(), op.Points[0].ToPointF(), op.Points[1].ToPointF(), op.Points[2].ToPointF());
                        last = op.Points[2];
                        break;
                    case OpType.Close:
                        path.CloseFigure();
                        break;
                    case OpType.Path:
                        path.AddPath(op.Path, false);
                        break;
                }
            }
            return path;
        }

        public GraphicsPath CreatePath(Matrix transform)
        {
            GraphicsPath path = CreatePath();
            if (transform != null)
                path.Transform(transform);
            return path;
        }
    }
}
