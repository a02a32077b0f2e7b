/*
 * Lets a node style be written by overriding one GDI+ Paint method on top of yWorks NodeStyleBase.
 * CreateVisual wraps the style and node in a small visual whose Paint calls back into the style,
 * and UpdateVisual reuses that visual by rebinding it. Bounds, visibility, hit and box tests are
 * forwarded to protected virtual overloads that take the node first; subclasses may override
 * those, and by default they fall back to the base class, except the box test.
 */
using System.Drawing;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public abstract class SimpleAbstractNodeStyle : NodeStyleBase<IVisual>
    {
        protected abstract void Paint(INode node, Graphics graphics, IRenderContext renderContext);

        protected override IVisual CreateVisual(IRenderContext context, INode node)
        {
            return new NodeStyleVisual(this, node);
        }

        protected override IVisual UpdateVisual(IRenderContext context, IVisual oldVisual, INode node)
        {
            // Any visual that is not a NodeStyleVisual, including null, is replaced by a new one;
            // otherwise the same object is rebound to this style and the current node, so its next
            // Paint draws the current state.
            var visual = oldVisual as NodeStyleVisual;
            if (visual == null)
                return CreateVisual(context, node);

            visual.style = this;
            visual.node = node;
            return visual;
        }

        protected override RectD GetBounds(ICanvasContext context, INode node)
        {
            return GetBounds(node, context);
        }

        protected virtual RectD GetBounds(INode node, ICanvasContext context)
        {
            return base.GetBounds(context, node);
        }

        protected override bool IsVisible(ICanvasContext context, RectD rectangle, INode node)
        {
            return IsVisible(node, rectangle, context);
        }

        protected virtual bool IsVisible(INode node, RectD clip, ICanvasContext context)
        {
            return base.IsVisible(context, clip, node);
        }

        protected override bool IsHit(IInputModeContext context, PointD location, INode node)
        {
            return IsHit(node, location, context);
        }

        protected virtual bool IsHit(INode node, PointD p, ICanvasContext canvasContext)
        {
            // The base test needs an input-mode context, so a plain canvas context is wrapped by
            // Contexts.CreateInputModeContext with no input mode.
            return base.IsHit(
                    canvasContext is IInputModeContext
                        ? (IInputModeContext) canvasContext
                        : Contexts.CreateInputModeContext(canvasContext.CanvasControl, null, canvasContext), p, node);
        }

        protected override bool IsInBox(IInputModeContext context, RectD rectangle, INode node)
        {
            return IsInBox(node, rectangle, context);
        }

        protected virtual bool IsInBox(INode node, RectD box, ICanvasContext canvasContext)
        {
            // Unlike the other overloads this does not call the base test; it decides only by
            // RectD.Contains on the node layout.
            return box.Contains(node.Layout);
        }

        private class NodeStyleVisual : IVisual
        {
            public INode node;
            public SimpleAbstractNodeStyle style;

            public NodeStyleVisual(SimpleAbstractNodeStyle style, INode node)
            {
                this.style = style;
                this.node = node;
            }

            public void Paint(IRenderContext context, Graphics g)
            {
                style.Paint(node, g, context);
            }
        }
    }
}
