/*
 * Turns positioned node view models into a Diagram of node and connection records with numeric
 * ids. Subclasses supply node sizes and connector hotspots. Build first runs LayoutNodes, which
 * sets sizes before hotspots because hotspot code reads node.Size. It then walks each node's
 * attached connections, converting each view model once through a cache and linking node and
 * connection ids both ways. The two factory methods choose the deadlock or execution plan
 * subclass.
 */
namespace SelsaRen.QueryExecutionPlan.Interop.Diagram 
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Documents;
  using System.Windows.Media;

  using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;

  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
  using SelsaRen.QueryExecutionPlan.CustomControls;
  using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;

  using Point = System.Windows.Point;
  using QueryExecutionPlan.ViewModel;
  using QueryExecutionPlan.ViewModel.Layout;

  public abstract class DiagramBuilder
  {
    private const string ICON_PREFIX = "ExecPlan";

    protected DiagramBuilder(IList<NodeViewModel> nodes, DiagramBuilderOptions options)
    {
      this.Nodes = nodes;
      this.Options = options;
    }

    public IList<NodeViewModel> Nodes { get; }
    public DiagramBuilderOptions Options { get; }

    public static DiagramBuilder ForDeadlocksPlan(DeadlockDocumentViewModel deadlock, DiagramBuilderOptions options)
    {
      return new DeadlockPlanDiagramBuilder(deadlock, options);
    }

    public static DiagramBuilder ForExecutionPlan(HistoryViewModel history, DiagramBuilderOptions options)
    {
      return new ExecutionPlanDiagramBuilder(history, options);
    }

    public Diagram Build()
    {
      // One counter serves nodes and connections, so ids are unique across both and follow
      // first-visit order: node 0, its first connection 1, and so on.
      int id = 0;

      Dictionary<NodeViewModel, DiagramNode> nodeMap = new Dictionary<NodeViewModel, DiagramNode>();
      Dictionary<IConnectionViewModel, DiagramConnection> connMap = new Dictionary<IConnectionViewModel, DiagramConnection>();

      // Caches records by view model, so a node or connection reached more than once maps to the
      // same record and id.
      Func<NodeViewModel, DiagramNode> getDiagramNode = n =>
        {
          DiagramNode result;
          if (!nodeMap.TryGetValue(n, out result))
          {
            // Only visible properties are copied, and a null list becomes empty. Cost is null
            // unless the statement is a QueryPlanItemViewModel. The icon is the prefix plus
            // IconName, for example "ExecPlanSort".
            result = new DiagramNode 
            { 
                Id = id++, 
                X = n.X,
                Y = n.Y,
                Width = n.Size.Width,
                Height = n.Size.Height,
                Name = n.BaseStmt?.Name,
                Description = n.BaseStmt?.Description,
                Icon = $"{ICON_PREFIX}{n.IconName}",
                Cost = (n.BaseStmt as QueryPlanItemViewModel)?.Cost,
                Properties = n.Properties?.Where(x => x.IsVisible).ToList() ?? new List<DiagramProperty>(),
            };

            nodeMap.Add(n, result);
          }

          return result;
        };

      Func<IConnectionViewModel, DiagramConnection> getDiagramConnection = c =>
        {
          DiagramConnection result;
          if (!connMap.TryGetValue(c, out result))
          {
            // The cast yields null for connections of any other type, and that null is passed on
            // as is.
            int thickness = CurvedArrow.GetLineDelta(c as EexPlanConnectionViewModel, true);
            // The destination offset is computed first because the source offset is derived from
            // it. Both depend on rotation and line thickness.
            Point hotspotDeltaPoint = CurvedArrow.GetConnectorDeltaPoint(c.SourceConnector.Hotspot, c.DestConnector.Hotspot, this.Options.RotateDegree, Options.Thickness, thickness, true);
            var destinationDelta = CurvedArrow.GetSourceConnectorDeltaPoint(this.Options.RotateDegree, thickness, hotspotDeltaPoint);
            
            result = new DiagramConnection 
            {
                Id = id++,
                SourceX = c.SourceConnector.Hotspot.X + destinationDelta.X,
                SourceY = c.SourceConnector.Hotspot.Y + destinationDelta.Y,
                DestX = c.DestConnector.Hotspot.X + hotspotDeltaPoint.X,
                DestY = c.DestConnector.Hotspot.Y + hotspotDeltaPoint.Y,
                Properties = (c as IHasProperties)?.Properties?.ToList() ?? new List<DiagramProperty>(),
                Thickness = c.Thickness
            };
            connMap.Add(c, result);
          }
          return result;
        };

      // Initialize node size and connector hotspots
      this.LayoutNodes();

      // A connection is visited from both of its end nodes but converted only once. Each visit
      // fills only the side whose connector belongs to the current node, so a connection to a node
      // outside Nodes keeps one side unset.
      foreach (NodeViewModel n in this.Nodes)
      {
        DiagramNode nResult = getDiagramNode(n);
        foreach (IConnectionViewModel c in n.AttachedConnections)
        {
          DiagramConnection cResult = getDiagramConnection(c);
          // A connection whose source and destination are both this node passes both checks and is
          // recorded as input and output.
          if (c.SourceConnector?.ParentNode == n)
          {
            nResult.OutputConnectionIds.Add(cResult.Id);
            cResult.SourceNodeId = nResult.Id;
          }
          if (c.DestConnector?.ParentNode == n)
          {
            nResult.InputConnections.Add(cResult.Id);
            cResult.DestNodeId = nResult.Id;
          }
        }
      }

      return new Diagram { Connections = connMap.Values.ToList(), Nodes = nodeMap.Values.ToList() };
    }

    /// <summary>
    /// Each node's input hotspot is computed once and shared by all its input connectors, and the
    /// same holds for outputs.
    /// </summary>
    protected void CalculateConnectorHostspots()
    {
      foreach (NodeViewModel node in this.Nodes)
      {
        var iHotspot = this.GetInputConnectorHotspot(node);

        foreach (ConnectorViewModel connVM in node.InputConnectors)
        {
          connVM.Hotspot = iHotspot;
        }

        var oHotspot = this.GetOutputConnectorHotspot(node);

        foreach (ConnectorViewModel connVM in node.OutputConnectors)
        {
          connVM.Hotspot = oHotspot;
        }
      }
    }

    protected void CalculateNodeSizes()
    {
      foreach (NodeViewModel node in this.Nodes)
      {
        node.Size = this.GetNodeSize(node);
      }
    }

    protected abstract GeometryGroup GetConnectionGeometry(IConnectionViewModel c);

    protected abstract Point GetInputConnectorHotspot(NodeViewModel node);

    /// <summary>
    /// Default size is 130 by 130 for every node.
    /// </summary>
    protected virtual Size GetNodeSize(NodeViewModel node)
    {
      return new Size(130, 130);
    }

    protected abstract Point GetOutputConnectorHotspot(NodeViewModel node);

    /// <summary>
    /// An override must still set sizes before hotspots, since hotspot methods read node.Size.
    /// </summary>
    protected virtual void LayoutNodes()
    {
      CalculateNodeSizes();
      CalculateConnectorHostspots();
    }

    #region Private methods

    /// <summary>
    /// Merges the figures of any PathGeometry inputs into one path, skipping other geometry types.
    /// Returns null when nothing was added.
    /// </summary>
    private static PathGeometry Combine(Geometry[] geometries)
    {
      PathGeometry pathGeometry = new PathGeometry();
      if (geometries != null)
      {
        foreach (PathGeometry geometry in geometries.OfType<PathGeometry>())
        {
          foreach (PathFigure pathFigure in geometry.Figures)
          {
            pathGeometry.Figures.Add(pathFigure);
          }
        }
      }

      return pathGeometry.IsEmpty() ? null : pathGeometry;
    }

    #endregion Private methods
  }
}
