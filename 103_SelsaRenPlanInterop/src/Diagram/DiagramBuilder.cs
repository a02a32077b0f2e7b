/*
 * Converts a list of node view models into a plain Diagram of numbered nodes and connections.
 * Build runs the layout step first, setting sizes and then connector hotspots, which read those
 * sizes. It then walks every node and its attached connections, creating each output object once
 * through a lookup map and linking node and connection ids both ways. Subclasses supply connector
 * hotspots and connection geometry, and the static factories choose the subclass for execution
 * plans or deadlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.ExecutionPlanModel.ViewModel;
using SelsaRen.Plan.ViewModel;

namespace SelsaRen.Plan.Interop.Diagram
{
    public abstract class DiagramBuilder
    {
        public IList<NodeViewModel> Nodes { get; }
        public DiagramBuilderOptions Options { get; }

        protected DiagramBuilder(IList<NodeViewModel> nodes, DiagramBuilderOptions options)
        {
            Nodes = nodes;
            Options = options;
        }

        protected virtual Size GetNodeSize(NodeViewModel node)
        {
            return new Size(130, 130);
        }

        /// <summary>
        /// Sizes must be set before hotspots because the subclass hotspot methods read node.Size.
        /// </summary>
        protected virtual void LayoutNodes()
        {
            CalculateNodeSizes();
            CalculateConnectorHostspots();
        }

        /// <summary>
        /// All input connectors of a node share one hotspot, and so do all its outputs.
        /// </summary>
        protected void CalculateConnectorHostspots()
        {
            foreach (var node in Nodes)
            {
                var hotspot = GetInputConnectorHotspot(node);
                foreach (var input in node.InputConnectors)
                {
                    input.Hotspot = hotspot;
                }
                hotspot = GetOutputConnectorHotspot(node);
                foreach (var output in node.OutputConnectors)
                {
                    output.Hotspot = hotspot;
                }
            }
        }

        protected void CalculateNodeSizes()
        {
            foreach (var node in Nodes)
            {
                node.Size = GetNodeSize(node);
            }
        }

        public Diagram Build()
        {
            // Nodes and connections draw from one counter, so ids are unique across both lists;
            // for example node 0, its first connection 1, then the next new node 2.
            var id = 0;
            var nodeMap = new Dictionary<NodeViewModel, DiagramNode>();
            var connMap = new Dictionary<IConnectionViewModel, DiagramConnection>();
            // Returns the existing DiagramNode for a view model or creates one, so a node reached
            // again keeps the same id. Name and Description stay null without a statement, and
            // Cost also stays null when the statement is not a query plan item.
            Func<NodeViewModel, DiagramNode> FindDiagramNode = n =>
            {
                DiagramNode result;
                if (!nodeMap.TryGetValue(n, out result))
                {
                    result = new DiagramNode
                    {
                        Id = id++,
                        X = n.X,
                        Y = n.Y,
                        Width = n.Size.Width,
                        Height = n.Size.Height,
                        Name = n.BaseStmt?.Name,
                        Description = n.BaseStmt?.Description,
                        Cost = (n.BaseStmt as QueryPlanItemViewModel)?.Cost,
                        Properties = n.Properties?.ToList() ?? new List<DiagramProperty>()
                    };
                    nodeMap.Add(n, result);
                }
                return result;
            };
            Func<IConnectionViewModel, DiagramConnection> FindDiagramConnection = c =>
            {
                DiagramConnection result;
                if (!connMap.TryGetValue(c, out result))
                {
                    // All path figures of the geometry group are merged into one path, and its
                    // text form is stored. Children that are not path geometries are dropped, and
                    // an empty result gives a null Path.
                    var path = Combine(GetConnectionGeometry(c).Children.ToArray());
                    result = new DiagramConnection()
                    {
                        Id = id++,
                        SourceX = c.SourceConnector.Hotspot.X,
                        SourceY = c.SourceConnector.Hotspot.Y,
                        DestX = c.DestConnector.Hotspot.X,
                        DestY = c.DestConnector.Hotspot.Y,
                        Path = path?.ToString(),
                        Properties = (c as IHasProperties)?.Properties?.ToList() ?? new List<DiagramProperty>(),
                        Thickness = c.Thickness
                    };
                    connMap.Add(c, result);
                }
                return result;
            };

            // Layout must run before the lookup functions read X, Y, Size and Hotspot.
            LayoutNodes();
            foreach (var node in Nodes)
            {
                var n = FindDiagramNode(node);
                foreach (var conn in node.AttachedConnections)
                {
                    var c = FindDiagramConnection(conn);
                    // A connection is reached from both of its ends. Each visit fills only the
                    // side whose parent is the current node, so after both ends are walked it has
                    // both ids. If the other end's node is not in Nodes, that id stays null.
                    if (conn.SourceConnector?.ParentNode == node)
                    {
                        n.OutputConnectionIds.Add(c.Id);
                        c.SourceNodeId = n.Id;
                    }
                    if (conn.DestConnector?.ParentNode == node)
                    {
                        n.InputConnections.Add(c.Id);
                        c.DestNodeId = n.Id;
                    }
                }
            }

            return new Diagram
            {
                Connections = connMap.Values.ToList(),
                Nodes = nodeMap.Values.ToList()
            };
        }

        private static PathGeometry Combine(Geometry[] geometries)
        {
            var result = new PathGeometry();
            if (geometries != null)
            {
                foreach (var pg in geometries.OfType<PathGeometry>())
                {
                    foreach (var figure in pg.Figures)
                    {
                        result.Figures.Add(figure);
                    }
                }
            }
            return result.IsEmpty() ? null : result;
        }

        protected abstract Point GetInputConnectorHotspot(NodeViewModel node);
        protected abstract Point GetOutputConnectorHotspot(NodeViewModel node);
        protected abstract GeometryGroup GetConnectionGeometry(IConnectionViewModel c);

        public static DiagramBuilder ForExecutionPlan(HistoryViewModel history, DiagramBuilderOptions options)
        {
            return new ExecutionPlanDiagramBuilder(history, options);
        }

        public static DiagramBuilder ForDeadlocksPlan(DeadlockDocumentViewModel deadlock, DiagramBuilderOptions options)
        {
            return new DeadlockPlanDiagramBuilder(deadlock, options);
        }
    }
}
