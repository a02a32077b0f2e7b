/*
 * Builds an execution plan diagram for the selected statement of a history view model. Layout
 * stores the requested mode and rotation on the history, runs the plan layout provider over the
 * statement's nodes, then places connectors at fixed offsets from each node's centre or edge
 * depending on rotation. Connections are drawn as curved arrows computed from the two hotspots and
 * the options.
 */
using System.Windows;
using System.Windows.Media;
using SelsaRen.CustomControls;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.Plan.DataModel.Enums;
using SelsaRen.Plan.Helpers;
using SelsaRen.Plan.ViewModel;

namespace SelsaRen.Plan.Interop.Diagram
{
    public class ExecutionPlanDiagramBuilder : DiagramBuilder
    {
        private readonly HistoryViewModel _history;
        private readonly StatmentViewModel _statement;

        /// <summary>
        /// Horizontal offset of connectors from the node centre in the 0 and 180 degree layouts.
        /// </summary>
        private const int NodeConnectorHDistance = 20;

        public ExecutionPlanDiagramBuilder(HistoryViewModel history, DiagramBuilderOptions options) : base(history.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes, options)
        {
            _history = history;
            _statement = history.SelectedStatment;
        }

        /// <summary>
        /// Only 0, 90, 180 and 270 degrees are handled, and any other value throws
        /// NotSupportedException during layout. For example, at 0 degrees a 130 by 130 node at
        /// (0,0) gets its input at (85,65), while its output sits at (45,65).
        /// </summary>
        protected override Point GetInputConnectorHotspot(NodeViewModel node)
        {
            if (Options.RotateDegree == 0) // 0% rotation, left to right
            {
                return new Point(node.X + node.Size.Width / 2 + NodeConnectorHDistance, node.Y + node.Size.Height / 2);
            }
            if (Options.RotateDegree == 180) // 50% rotation, right to left
            {
                return new Point(node.X + node.Size.Width / 2 - NodeConnectorHDistance, node.Y + node.Size.Height / 2);
            }
            if (Options.RotateDegree == 270) // 75% rotation, bottom to top
            {
                return new Point(node.X + node.Size.Width / 2, node.Y + 0);
            }
            if (Options.RotateDegree == 90) // 25% rotation, top to bottom
            {
                return new Point(node.X + node.Size.Width / 2, node.Y + node.Size.Height);
            }
            throw new System.NotSupportedException("Not supported rotate degree");
        }

        /// <summary>
        /// Mirrors the input hotspot, placing the output on the opposite side for each rotation.
        /// </summary>
        protected override Point GetOutputConnectorHotspot(NodeViewModel node)
        {
            if (Options.RotateDegree == 0) // 0% rotation, left to right
            {
                return new Point(node.X + node.Size.Width / 2 - NodeConnectorHDistance, node.Y + node.Size.Height / 2);
            }
            if (Options.RotateDegree == 180) // 50% rotation, right to left
            {
                return new Point(node.X + node.Size.Width / 2 + NodeConnectorHDistance, node.Y + node.Size.Height / 2);
            }
            if (Options.RotateDegree == 270) // 75% rotation, bottom to top
            {
                return new Point(node.X + node.Size.Width / 2, node.Y + node.Size.Height);
            }
            if (Options.RotateDegree == 90) // 25% rotation, top to bottom
            {
                return new Point(node.X + node.Size.Width / 2, node.Y + 0);
            }
            throw new System.NotSupportedException("Not supported rotate degree");
        }

        /// <summary>
        /// Connection points come from the current source and destination hotspots, so this must
        /// run after CalculateConnectorHostspots.
        /// </summary>
        protected override GeometryGroup GetConnectionGeometry(IConnectionViewModel c)
        {
            return CurvedArrow.GetDefiningGeometryGroup(CurvedArrow.ComputeConnectionPoints(
                c.SourceConnector.Hotspot,
                c.DestConnector.Hotspot,
                Options.RotateDegree,
                Options.LinkStyle,
                Options.Thickness),
                Options.ArrowHeadLength,
                Options.ArrowHeadWidth);
        }

        /// <summary>
        /// Sizes are set before the layout provider runs, and hotspots after it, since the hotspots
        /// read the positions it assigns.
        /// </summary>
        protected override void LayoutNodes()
        {
            CalculateNodeSizes();
            _history.SelectedMode = Options.LayoutMode;
            _history.RotateDegree = Options.RotateDegree;
            ExecutionPlanLayoutProvider.LayoutNodes(_statement.QueryPlanUserControlVM.ExecutionPlan.Nodes, _statement, Options.RotateDegree, null);
            CalculateConnectorHostspots();
        }
    }
}
