/*
 * Lays out the diagram for the execution plan of the statement currently selected in a history
 * view model, and draws its links with CurvedArrow geometry. The base class receives that
 * statement's plan nodes. LayoutNodes sizes them, copies the layout mode and rotation into the
 * history model, runs the layout provider, and then computes connector hotspots. Hotspot placement
 * depends on RotateDegree and works only for 0, 90, 180 or 270.
 */
using SelsaRen.QueryExecutionPlan.CustomControls;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ViewModel;
using System.Windows;
using System.Windows.Media;
using SelsaRen.QueryExecutionPlan.ViewModel.Layout;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using System;

namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
	public class ExecutionPlanDiagramBuilder : DiagramBuilder
	{
		/// <summary>
		/// Offset along X from a node's centre at 0 and 180 degrees; at 0 degrees a node with X=100
		/// and width 40 gets its input at X=140 and its output at X=100.
		/// </summary>
		private const int NodeConnectorHDistance = 20;

		/// <summary>
		/// The selected statement's plan is dereferenced before the body runs, so the history must
		/// already hold a selected statement with a plan.
		/// </summary>
		public ExecutionPlanDiagramBuilder(HistoryViewModel history, DiagramBuilderOptions options)
			: base(history.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes, options)
		{
			_history = history;
			_statement = history.SelectedStatment;
		}

		private readonly StatmentViewModel _statement;

		private readonly HistoryViewModel _history;
		protected override GeometryGroup GetConnectionGeometry(IConnectionViewModel connection)
		{
			var mode = CurvedArrow.GetLineDelta(connection as EexPlanConnectionViewModel, true);

			var delta = CurvedArrow.GetConnectorDeltaPoint(connection.SourceConnector.Hotspot, connection.DestConnector.Hotspot, Options.RotateDegree, Options.Thickness, mode, true);

			// The shifted destination point is written back onto the connector, so the stored
			// hotspot matches the end of the drawn arrow.
			connection.DestConnector.Hotspot = new Point(connection.DestConnector.Hotspot.X + delta.X, connection.DestConnector.Hotspot.Y + delta.Y);

			return CurvedArrow.GetDefiningGeometryGroup(
				CurvedArrow.ComputeConnectionPoints(connection.SourceConnector.Hotspot, connection.DestConnector.Hotspot, Options.RotateDegree, true, Options.LinkStyle, Options.Thickness, 0),
				Options.ArrowHeadLength,
				Options.ArrowHeadWidth);
		}

		/// <summary>
		/// Input is right of centre at 0 degrees, left at 180, on the top edge at 270 and on the
		/// bottom edge at 90; the output method mirrors each case.
		/// </summary>
		protected override Point GetInputConnectorHotspot(NodeViewModel node)
		{
			if (Options.RotateDegree == 0)
				return new Point(node.X + node.Size.Width / 2 + NodeConnectorHDistance, node.Y + node.Size.Height / 2);
			if (Options.RotateDegree == 180)
				return new Point(node.X + node.Size.Width / 2 - NodeConnectorHDistance, node.Y + node.Size.Height / 2);
			if (Options.RotateDegree == 270)
				return new Point(node.X + node.Size.Width / 2, node.Y);
			if (Options.RotateDegree == 90)
				return new Point(node.X + node.Size.Width / 2, node.Y + node.Size.Height);
			throw new NotSupportedException("Not supported rotate degree");
		}

		protected override Point GetOutputConnectorHotspot(NodeViewModel node)
		{
			if (Options.RotateDegree == 0)
				return new Point(node.X + node.Size.Width / 2 - NodeConnectorHDistance, node.Y + node.Size.Height / 2);
			if (Options.RotateDegree == 180)
				return new Point(node.X + node.Size.Width / 2 + NodeConnectorHDistance, node.Y + node.Size.Height / 2);
			if (Options.RotateDegree == 270)
				return new Point(node.X + node.Size.Width / 2, node.Y + node.Size.Height);
			if (Options.RotateDegree == 90)
				return new Point(node.X + node.Size.Width / 2, node.Y);
			throw new NotSupportedException("Not supported rotate degree");
		}

		protected override void LayoutNodes()
		{
			CalculateNodeSizes();

			_history.SelectedMode = Options.LayoutMode;
			_history.RotateDegree = Options.RotateDegree;

			ExecutionPlanLayoutProvider.LayoutNodes(_statement.QueryPlanUserControlVM.ExecutionPlan.Nodes, _statement, Options.RotateDegree, null);

			// Hotspots are calculated only after the layout provider has assigned positions.
			CalculateConnectorHostspots();
		}
	}
}
