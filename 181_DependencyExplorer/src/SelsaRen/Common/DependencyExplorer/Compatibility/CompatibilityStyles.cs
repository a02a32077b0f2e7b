// The edge and label style bases the styles of this part derive from, beside SimpleAbstractNodeStyle, in its
// manner: subclasses supply GDI+ painting and item-first overloads.
using System.Drawing;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public abstract class SimpleAbstractEdgeStyle : EdgeStyleBase<IVisual>
    {
        protected abstract void Paint(IEdge edge, Graphics graphics, IRenderContext renderContext);

        protected override IVisual CreateVisual(IRenderContext context, IEdge edge)
        {
            return new EdgeStyleVisual(this, edge);
        }

        protected override RectD GetBounds(ICanvasContext context, IEdge edge)
        {
            return GetBounds(edge, context);
        }

        protected virtual RectD GetBounds(IEdge edge, ICanvasContext context)
        {
            return base.GetBounds(context, edge);
        }

        protected override bool IsVisible(ICanvasContext context, RectD rectangle, IEdge edge)
        {
            return IsVisible(edge, rectangle, context);
        }

        protected virtual bool IsVisible(IEdge edge, RectD clip, ICanvasContext context)
        {
            return base.IsVisible(context, clip, edge);
        }

        protected override bool IsHit(IInputModeContext context, PointD location, IEdge edge)
        {
            return IsHit(edge, location, context);
        }

        protected virtual bool IsHit(IEdge edge, PointD p, ICanvasContext canvasContext)
        {
            return base.IsHit(
                    canvasContext is IInputModeContext
                        ? (IInputModeContext) canvasContext
                        : Contexts.CreateInputModeContext(canvasContext.CanvasControl, null, canvasContext), p, edge);
        }

        protected override bool IsInBox(IInputModeContext context, RectD rectangle, IEdge edge)
        {
            return IsInBox(edge, rectangle, context);
        }

        protected virtual bool IsInBox(IEdge edge, RectD box, ICanvasContext canvasContext)
        {
            return base.IsInBox((IInputModeContext) canvasContext, box, edge);
        }

        /// <summary>
        /// Paints the target arrow where the last segment enters the target node's outline, and the
        /// source arrow where the first segment leaves the source node's outline.
        /// </summary>
        protected void RenderArrows(IRenderContext renderContext, Graphics graphics, IEdge edge, GeneralPath path, IArrow sourceArrow, IArrow targetArrow)
        {
            PointD source = edge.SourcePort.GetLocation();
            PointD target = edge.TargetPort.GetLocation();
            PointD afterSource = edge.Bends.Count > 0 ? edge.Bends[0].Location.ToPointD() : target;
            PointD beforeTarget = edge.Bends.Count > 0 ? edge.Bends[edge.Bends.Count - 1].Location.ToPointD() : source;

            if (targetArrow != null && targetArrow.Length > 0)
            {
                PointD tip = Border(edge.GetTargetNode(), target, beforeTarget);
                targetArrow.Paint(graphics, tip, tip - beforeTarget);
            }
            if (sourceArrow != null && sourceArrow.Length > 0)
            {
                PointD tip = Border(edge.GetSourceNode(), source, afterSource);
                sourceArrow.Paint(graphics, tip, tip - afterSource);
            }
        }

        private static PointD Border(INode node, PointD inner, PointD outer)
        {
            if (node?.Style == null)
                return inner;
            return node.Style.Renderer.GetShapeGeometry(node, node.Style).GetIntersection(inner, outer) ?? inner;
        }

        private class EdgeStyleVisual : IVisual
        {
            private readonly IEdge m_edge;
            private readonly SimpleAbstractEdgeStyle m_style;

            public EdgeStyleVisual(SimpleAbstractEdgeStyle style, IEdge edge)
            {
                m_style = style;
                m_edge = edge;
            }

            public void Paint(IRenderContext context, Graphics g)
            {
                m_style.Paint(m_edge, g, context);
            }
        }
    }

    public abstract class SimpleAbstractLabelStyle : LabelStyleBase<IVisual>
    {
        protected abstract void Paint(ILabel label, Graphics graphics, IRenderContext renderContext);

        protected override IVisual CreateVisual(IRenderContext context, ILabel label)
        {
            return new LabelStyleVisual(this, label);
        }

        private class LabelStyleVisual : IVisual
        {
            private readonly ILabel m_label;
            private readonly SimpleAbstractLabelStyle m_style;

            public LabelStyleVisual(SimpleAbstractLabelStyle style, ILabel label)
            {
                m_style = style;
                m_label = label;
            }

            public void Paint(IRenderContext context, Graphics g)
            {
                m_style.Paint(m_label, g, context);
            }
        }
    }
}
