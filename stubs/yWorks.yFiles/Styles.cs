// Stand-in for the yFiles graph library: node, edge and label styles, their renderers and arrows.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;

namespace yWorks.Graph.Styles
{
    public interface IVisualCreator
    {
        IVisual CreateVisual(IRenderContext context);

        IVisual UpdateVisual(IRenderContext context, IVisual oldVisual);
    }

    public interface IBoundsProvider
    {
        RectD GetBounds(ICanvasContext context);
    }

    public interface IHitTestable
    {
        bool IsHit(IInputModeContext context, PointD location);
    }

    public interface IMarqueeTestable
    {
        bool IsInBox(IInputModeContext context, RectD rectangle);
    }

    public interface IVisibilityTestable
    {
        bool IsVisible(ICanvasContext context, RectD rectangle);
    }

    public interface IShapeGeometry
    {
        PointD? GetIntersection(PointD inner, PointD outer);

        bool IsInside(PointD location);

        GeneralPath GetOutline();
    }

    public interface IPathGeometry
    {
        GeneralPath GetPath();

        int GetSegmentCount();

        Tangent? GetTangent(double ratio);

        Tangent? GetTangent(int segmentIndex, double ratio);
    }

    public interface INodeStyleRenderer
    {
        IVisualCreator GetVisualCreator(INode node, INodeStyle style);

        IBoundsProvider GetBoundsProvider(INode node, INodeStyle style);

        IHitTestable GetHitTestable(INode node, INodeStyle style);

        IMarqueeTestable GetMarqueeTestable(INode node, INodeStyle style);

        IVisibilityTestable GetVisibilityTestable(INode node, INodeStyle style);

        IShapeGeometry GetShapeGeometry(INode node, INodeStyle style);
    }

    public interface IEdgeStyleRenderer
    {
        IVisualCreator GetVisualCreator(IEdge edge, IEdgeStyle style);

        IBoundsProvider GetBoundsProvider(IEdge edge, IEdgeStyle style);

        IHitTestable GetHitTestable(IEdge edge, IEdgeStyle style);

        IMarqueeTestable GetMarqueeTestable(IEdge edge, IEdgeStyle style);

        IVisibilityTestable GetVisibilityTestable(IEdge edge, IEdgeStyle style);

        IPathGeometry GetPathGeometry(IEdge edge, IEdgeStyle style);
    }

    public interface ILabelStyleRenderer
    {
        IVisualCreator GetVisualCreator(ILabel label, ILabelStyle style);

        IBoundsProvider GetBoundsProvider(ILabel label, ILabelStyle style);

        IHitTestable GetHitTestable(ILabel label, ILabelStyle style);

        IVisibilityTestable GetVisibilityTestable(ILabel label, ILabelStyle style);

        SizeD GetPreferredSize(ILabel label, ILabelStyle style);
    }

    public interface INodeStyle : ICloneable
    {
        INodeStyleRenderer Renderer { get; }
    }

    public interface IEdgeStyle : ICloneable
    {
        IEdgeStyleRenderer Renderer { get; }
    }

    public interface ILabelStyle : ICloneable
    {
        ILabelStyleRenderer Renderer { get; }
    }

    /// <summary>
    /// Hands every renderer question to a delegate of the style, for one item.
    /// </summary>
    internal class ItemRenderer : IVisualCreator, IBoundsProvider, IHitTestable, IMarqueeTestable, IVisibilityTestable, IShapeGeometry, IPathGeometry
    {
        public Func<IRenderContext, IVisual> Create;
        public Func<IRenderContext, IVisual, IVisual> Update;
        public Func<ICanvasContext, RectD> Bounds;
        public Func<IInputModeContext, PointD, bool> Hit;
        public Func<IInputModeContext, RectD, bool> InBox;
        public Func<ICanvasContext, RectD, bool> Visible;
        public Func<PointD, PointD, PointD?> Intersection;
        public Func<PointD, bool> Inside;
        public Func<GeneralPath> Outline;
        public Func<GeneralPath> Path;
        public Func<int> SegmentCount;
        public Func<double, Tangent?> TangentAt;
        public Func<int, double, Tangent?> SegmentTangentAt;

        public IVisual CreateVisual(IRenderContext context) => Create(context);

        public IVisual UpdateVisual(IRenderContext context, IVisual oldVisual) => Update(context, oldVisual);

        public RectD GetBounds(ICanvasContext context) => Bounds(context);

        public bool IsHit(IInputModeContext context, PointD location) => Hit(context, location);

        public bool IsInBox(IInputModeContext context, RectD rectangle) => InBox(context, rectangle);

        public bool IsVisible(ICanvasContext context, RectD rectangle) => Visible(context, rectangle);

        public PointD? GetIntersection(PointD inner, PointD outer) => Intersection(inner, outer);

        public bool IsInside(PointD location) => Inside(location);

        public GeneralPath GetOutline() => Outline();

        public GeneralPath GetPath() => Path();

        public int GetSegmentCount() => SegmentCount();

        public Tangent? GetTangent(double ratio) => TangentAt(ratio);

        public Tangent? GetTangent(int segmentIndex, double ratio) => SegmentTangentAt(segmentIndex, ratio);
    }

    public abstract class NodeStyleBase<TVisual> : INodeStyle, INodeStyleRenderer where TVisual : class, IVisual
    {
        public INodeStyleRenderer Renderer => this;

        public virtual object Clone() => MemberwiseClone();

        protected abstract TVisual CreateVisual(IRenderContext context, INode node);

        protected virtual TVisual UpdateVisual(IRenderContext context, TVisual oldVisual, INode node) => CreateVisual(context, node);

        protected virtual RectD GetBounds(ICanvasContext context, INode node) => node.Layout.ToRectD();

        protected virtual bool IsVisible(ICanvasContext context, RectD rectangle, INode node) => rectangle.Intersects(GetBounds(context, node));

        protected virtual bool IsHit(IInputModeContext context, PointD location, INode node) => IsInside(node, location);

        protected virtual bool IsInBox(IInputModeContext context, RectD rectangle, INode node) => rectangle.Intersects(node.Layout.ToRectD());

        protected virtual GeneralPath GetOutline(INode node)
        {
            var path = new GeneralPath();
            path.AppendRectangle(node.Layout.ToRectD(), false);
            return path;
        }

        protected virtual bool IsInside(INode node, PointD location)
        {
            GeneralPath outline = GetOutline(node);
            return outline != null ? outline.AreaContains(location) : node.Layout.ToRectD().Contains(location);
        }

        /// <summary>
        /// Where the line from inner to outer leaves the node's outline (found by halving).
        /// </summary>
        protected virtual PointD? GetIntersection(INode node, PointD inner, PointD outer)
        {
            if (!IsInside(node, inner) || IsInside(node, outer))
                return null;
            PointD a = inner, b = outer;
            for (int i = 0; i < 30; i++)
            {
                PointD m = new PointD((a.X + b.X) / 2, (a.Y + b.Y) / 2);
                if (IsInside(node, m))
                    a = m;
                else
                    b = m;
            }
            return b;
        }

        private ItemRenderer For(INode node) => new ItemRenderer
        {
            Create = c => CreateVisual(c, node),
            Update = (c, v) => UpdateVisual(c, v as TVisual, node),
            Bounds = c => GetBounds(c, node),
            Hit = (c, p) => IsHit(c, p, node),
            InBox = (c, r) => IsInBox(c, r, node),
            Visible = (c, r) => IsVisible(c, r, node),
            Intersection = (i, o) => GetIntersection(node, i, o),
            Inside = p => IsInside(node, p),
            Outline = () => GetOutline(node)
        };

        IVisualCreator INodeStyleRenderer.GetVisualCreator(INode node, INodeStyle style) => ((NodeStyleBase<TVisual>) style).For(node);

        IBoundsProvider INodeStyleRenderer.GetBoundsProvider(INode node, INodeStyle style) => ((NodeStyleBase<TVisual>) style).For(node);

        IHitTestable INodeStyleRenderer.GetHitTestable(INode node, INodeStyle style) => ((NodeStyleBase<TVisual>) style).For(node);

        IMarqueeTestable INodeStyleRenderer.GetMarqueeTestable(INode node, INodeStyle style) => ((NodeStyleBase<TVisual>) style).For(node);

        IVisibilityTestable INodeStyleRenderer.GetVisibilityTestable(INode node, INodeStyle style) => ((NodeStyleBase<TVisual>) style).For(node);

        IShapeGeometry INodeStyleRenderer.GetShapeGeometry(INode node, INodeStyle style) => ((NodeStyleBase<TVisual>) style).For(node);
    }

    public abstract class EdgeStyleBase<TVisual> : IEdgeStyle, IEdgeStyleRenderer where TVisual : class, IVisual
    {
        public IEdgeStyleRenderer Renderer => this;

        public virtual object Clone() => MemberwiseClone();

        protected abstract TVisual CreateVisual(IRenderContext context, IEdge edge);

        protected virtual TVisual UpdateVisual(IRenderContext context, TVisual oldVisual, IEdge edge) => CreateVisual(context, edge);

        /// <summary>
        /// The straight polyline from the source port through the bends to the target port.
        /// </summary>
        protected virtual GeneralPath GetPath(IEdge edge)
        {
            var path = new GeneralPath();
            path.MoveTo(edge.SourcePort.GetLocation());
            foreach (IBend bend in edge.Bends)
                path.LineTo(bend.Location.ToPointD());
            path.LineTo(edge.TargetPort.GetLocation());
            return path;
        }

        protected virtual RectD GetBounds(ICanvasContext context, IEdge edge)
        {
            GeneralPath path = GetPath(edge);
            return path == null ? RectD.Empty : path.GetBounds();
        }

        protected virtual bool IsVisible(ICanvasContext context, RectD rectangle, IEdge edge) => rectangle.Intersects(GetBounds(context, edge).GetEnlarged(1));

        protected virtual bool IsHit(IInputModeContext context, PointD location, IEdge edge)
        {
            GeneralPath path = GetPath(edge);
            return path != null && path.PathContains(location, context?.HitTestRadius ?? 3);
        }

        protected virtual bool IsInBox(IInputModeContext context, RectD rectangle, IEdge edge) => rectangle.Intersects(GetBounds(context, edge));

        protected virtual int GetSegmentCount(IEdge edge) => edge.Bends.Count + 1;

        protected virtual Tangent? GetTangent(IEdge edge, double ratio)
        {
            PointD s = edge.SourcePort.GetLocation(), t = edge.TargetPort.GetLocation();
            return new Tangent(s + (t - s) * ratio, (t - s).Normalized);
        }

        protected virtual Tangent? GetTangent(IEdge edge, int segmentIndex, double ratio) => GetTangent(edge, ratio);

        /// <summary>
        /// Crops the last straight figure of path (the edge line) where it leaves the source node's
        /// outline and enters the target node's outline, and by the arrow lengths at both ends.
        /// </summary>
        protected virtual void CropPath(IEdge edge, IArrow sourceArrow, IArrow targetArrow, ref GeneralPath path)
        {
            var ops = path.Ops;
            int start = ops.FindLastIndex(o => o.Type == GeneralPath.OpType.MoveTo);
            if (start < 0 || ops.Skip(start + 1).Any(o => o.Type != GeneralPath.OpType.LineTo) || ops.Count - start < 2)
                return;
            var points = ops.Skip(start).Select(o => o.Points[0]).ToList();
            PointD first = Crop(edge.GetSourceNode(), points[0], points[1], sourceArrow);
            PointD last = Crop(edge.GetTargetNode(), points[points.Count - 1], points[points.Count - 2], targetArrow);
            ops[start].Points = new[] { first };
            ops[ops.Count - 1].Points = new[] { last };
        }

        private static PointD Crop(INode node, PointD inner, PointD outer, IArrow arrow)
        {
            PointD border = inner;
            if (node?.Style != null)
                border = node.Style.Renderer.GetShapeGeometry(node, node.Style).GetIntersection(inner, outer) ?? inner;
            double length = arrow == null ? 0 : arrow.Length + arrow.CropLength;
            PointD direction = (outer - border).Normalized;
            return border + direction * length;
        }

        private ItemRenderer For(IEdge edge) => new ItemRenderer
        {
            Create = c => CreateVisual(c, edge),
            Update = (c, v) => UpdateVisual(c, v as TVisual, edge),
            Bounds = c => GetBounds(c, edge),
            Hit = (c, p) => IsHit(c, p, edge),
            InBox = (c, r) => IsInBox(c, r, edge),
            Visible = (c, r) => IsVisible(c, r, edge),
            Path = () => GetPath(edge),
            SegmentCount = () => GetSegmentCount(edge),
            TangentAt = r => GetTangent(edge, r),
            SegmentTangentAt = (i, r) => GetTangent(edge, i, r)
        };

        IVisualCreator IEdgeStyleRenderer.GetVisualCreator(IEdge edge, IEdgeStyle style) => ((EdgeStyleBase<TVisual>) style).For(edge);

        IBoundsProvider IEdgeStyleRenderer.GetBoundsProvider(IEdge edge, IEdgeStyle style) => ((EdgeStyleBase<TVisual>) style).For(edge);

        IHitTestable IEdgeStyleRenderer.GetHitTestable(IEdge edge, IEdgeStyle style) => ((EdgeStyleBase<TVisual>) style).For(edge);

        IMarqueeTestable IEdgeStyleRenderer.GetMarqueeTestable(IEdge edge, IEdgeStyle style) => ((EdgeStyleBase<TVisual>) style).For(edge);

        IVisibilityTestable IEdgeStyleRenderer.GetVisibilityTestable(IEdge edge, IEdgeStyle style) => ((EdgeStyleBase<TVisual>) style).For(edge);

        IPathGeometry IEdgeStyleRenderer.GetPathGeometry(IEdge edge, IEdgeStyle style) => ((EdgeStyleBase<TVisual>) style).For(edge);
    }

    public abstract class LabelStyleBase<TVisual> : ILabelStyle, ILabelStyleRenderer where TVisual : class, IVisual
    {
        public ILabelStyleRenderer Renderer => this;

        public virtual object Clone() => MemberwiseClone();

        protected abstract TVisual CreateVisual(IRenderContext context, ILabel label);

        protected virtual TVisual UpdateVisual(IRenderContext context, TVisual oldVisual, ILabel label) => CreateVisual(context, label);

        protected abstract SizeD GetPreferredSize(ILabel label);

        protected virtual RectD GetBounds(ICanvasContext context, ILabel label) => label.GetLayout().GetBounds();

        protected virtual bool IsVisible(ICanvasContext context, RectD rectangle, ILabel label) => rectangle.Intersects(GetBounds(context, label));

        protected virtual bool IsHit(IInputModeContext context, PointD location, ILabel label) => GetBounds(context, label).Contains(location);

        /// <summary>
        /// The transform from a label's own coordinates (origin at its top left corner) to world
        /// coordinates.
        /// </summary>
        protected static Matrix GetTransform(IRenderContext context, IOrientedRectangle layout, bool autoFlip)
        {
            var matrix = new Matrix();
            matrix.Translate((float) layout.AnchorX, (float) (layout.AnchorY - layout.Height));
            return matrix;
        }

        private ItemRenderer For(ILabel label) => new ItemRenderer
        {
            Create = c => CreateVisual(c, label),
            Update = (c, v) => UpdateVisual(c, v as TVisual, label),
            Bounds = c => GetBounds(c, label),
            Hit = (c, p) => IsHit(c, p, label),
            Visible = (c, r) => IsVisible(c, r, label)
        };

        IVisualCreator ILabelStyleRenderer.GetVisualCreator(ILabel label, ILabelStyle style) => ((LabelStyleBase<TVisual>) style).For(label);

        IBoundsProvider ILabelStyleRenderer.GetBoundsProvider(ILabel label, ILabelStyle style) => ((LabelStyleBase<TVisual>) style).For(label);

        IHitTestable ILabelStyleRenderer.GetHitTestable(ILabel label, ILabelStyle style) => ((LabelStyleBase<TVisual>) style).For(label);

        IVisibilityTestable ILabelStyleRenderer.GetVisibilityTestable(ILabel label, ILabelStyle style) => ((LabelStyleBase<TVisual>) style).For(label);

        SizeD ILabelStyleRenderer.GetPreferredSize(ILabel label, ILabelStyle style) => ((LabelStyleBase<TVisual>) style).GetPreferredSize(label);
    }

    public interface IArrow
    {
        double Length { get; }

        double CropLength { get; }

        /// <summary>
        /// Paints the arrow with its tip at anchor, pointing along direction.
        /// </summary>
        void Paint(Graphics graphics, PointD anchor, PointD direction);
    }

    /// <summary>
    /// A filled triangular arrow head.
    /// </summary>
    public class Arrow : IArrow
    {
        public Arrow()
            : this(Color.Black)
        {
        }

        public Arrow(Color color)
            : this(new SolidBrush(color))
        {
        }

        public Arrow(Brush brush)
        {
            Brush = brush;
            Length = 10;
            Width = 8;
        }

        public Brush Brush { get; set; }

        public Pen Pen { get; set; }

        public double Length { get; set; }

        public double Width { get; set; }

        public double CropLength { get; set; }

        public double Scale { get; set; } = 1;

        public void Paint(Graphics graphics, PointD anchor, PointD direction)
        {
            PointD d = direction.Normalized;
            double length = Length * Scale, width = Width * Scale / 2;
            PointD back = anchor - d * length;
            PointD side = new PointD(-d.Y, d.X) * width;
            PointF[] points = { anchor.ToPointF(), (back + side).ToPointF(), (back - side).ToPointF() };
            if (Brush != null)
                graphics.FillPolygon(Brush, points);
            if (Pen != null)
                graphics.DrawPolygon(Pen, points);
        }
    }
}

namespace yWorks.Graph.Styles
{
    public static class Arrows
    {
        /// <summary>
        /// No arrow head.
        /// </summary>
        public static readonly IArrow None = new Arrow((Brush) null) { Length = 0 };

        public static readonly IArrow Default = new Arrow();
    }
}
