/*
 * Sizes deadlock nodes and places their connector points. Keylock nodes are 130 by 90 and other
 * nodes 130 by 130. Keylocks take input at bottom centre and output at top centre, and other nodes
 * the reverse.
 */
namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
  using System.Windows;
  using System.Windows.Media;

  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
  using SelsaRen.QueryExecutionPlan.CustomControls;
  using SelsaRen.QueryExecutionPlan.ViewModel;

  public class DeadlockPlanDiagramBuilder : DiagramBuilder
  {
    public DeadlockPlanDiagramBuilder(DeadlockDocumentViewModel deadlockDocumentViewModel, DiagramBuilderOptions options)
      : base(deadlockDocumentViewModel.DeadlocksControlVM.DeadlockDiagram.Nodes, options)
    {
    }

    protected override GeometryGroup GetConnectionGeometry(IConnectionViewModel c) => DeadlockLink.GetDefiningGeometry(
      c.Points,
      Options.ArrowHeadLength,
      Options.ArrowHeadWidth);

    /// <summary>
    /// Reads node.Size, so sizes must be set first. A keylock at (10,20) gets input (75,110); a
    /// process at (0,0) gets (65,0).
    /// </summary>
    protected override Point GetInputConnectorHotspot(NodeViewModel node) => new Point(node.X + node.Size.Width / 2, node.Y + (node.IsKeylock ? node.Size.Height : 0));


    protected override Size GetNodeSize(NodeViewModel node) => new Size(130, node.IsKeylock ? 90 : 130);

    /// <summary>
    /// The same keylock gets output (75,20), and the process gets (65,130).
    /// </summary>
    protected override Point GetOutputConnectorHotspot(NodeViewModel node) => new Point(node.X + node.Size.Width / 2, node.Y + (node.IsKeylock ? 0 : node.Size.Height));
  }
}
