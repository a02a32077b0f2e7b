/*
 * Sizes and connects deadlock graph nodes for the shared diagram export. Key-lock nodes get a
 * shorter box and have their input and output sides swapped compared with other nodes.
 */
using System.Windows;
using System.Windows.Media;
using SelsaRen.CustomControls;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.Plan.ViewModel;

namespace SelsaRen.Plan.Interop.Diagram
{
    public class DeadlockPlanDiagramBuilder : DiagramBuilder
    {
        public DeadlockPlanDiagramBuilder(DeadlockDocumentViewModel deadlockDocumentViewModel, DiagramBuilderOptions options)
            : base(deadlockDocumentViewModel.DeadlocksControlVM.DeadlockDiagram.Nodes, options)
        {
        }

        protected override Size GetNodeSize(NodeViewModel node)
        {
            // Key-lock nodes are 130 by 90 and others 130 by 130; the hotspot methods read this
            // size back through node.Size.
            return new Size(130, node.IsKeylock ? 90 : 130);
        }

        protected override Point GetInputConnectorHotspot(NodeViewModel node)
        {
            // For example, a key-lock node at (10,20) gets its input at (75,110), the middle of
            // its bottom edge.
            return new Point(node.X + node.Size.Width / 2, node.Y + (node.IsKeylock ? node.Size.Height : 0));
        }

        protected override Point GetOutputConnectorHotspot(NodeViewModel node)
        {
            return new Point(node.X + node.Size.Width / 2, node.Y + (node.IsKeylock ? 0 : node.Size.Height));
        }

        protected override GeometryGroup GetConnectionGeometry(IConnectionViewModel c)
        {
            return DeadlockLink.GetDefiningGeometry(c.Points, Options.ArrowHeadLength, Options.ArrowHeadWidth);
        }
    }
}
