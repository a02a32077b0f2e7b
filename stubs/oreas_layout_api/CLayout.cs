// Stand-in for the oreas layout library's layouts: each connected component is laid out on its own (by MSAGL, or on a
// circle), then the components are placed side by side, ConnectedComponentDistance apart, from the origin.
using System;
using System.Collections.Generic;
using System.Linq;
using MGeometry = Microsoft.Msagl.Core.Geometry;
using MLayout = Microsoft.Msagl.Core.Layout;

namespace oreas_layout_api
{
    public abstract class CLayout
    {
        public double ConnectedComponentDistance { get; set; }

        public void layout(CGraph graph)
        {
            double left = 0;
            foreach (List<CNodeIndex> component in Components(graph))
            {
                HashSet<CNodeIndex> members = new HashSet<CNodeIndex>(component);
                List<CEdgeIndex> edges = graph.Edges.Where(e => members.Contains(e.Source) && members.Contains(e.Target)).ToList();
                LayoutComponent(component, edges);

                double minX = component.Min(n => n.X);
                double minY = component.Min(n => n.Y);
                foreach (CNodeIndex node in component)
                {
                    node.X = node.X - minX + left;
                    node.Y = node.Y - minY;
                }
                left = component.Max(n => n.X + n.Width) + ConnectedComponentDistance;
            }
        }

        /// <summary>
        /// Sets the top-left position of each node of one connected component.
        /// </summary>
        internal abstract void LayoutComponent(List<CNodeIndex> nodes, List<CEdgeIndex> edges);

        /// <summary>
        /// Lays the component out with MSAGL under the given settings.
        /// </summary>
        internal static void LayoutWithMsagl(List<CNodeIndex> nodes, List<CEdgeIndex> edges, MLayout.LayoutAlgorithmSettings settings)
        {
            MLayout.GeometryGraph graph = new MLayout.GeometryGraph();
            Dictionary<CNodeIndex, MLayout.Node> map = new Dictionary<CNodeIndex, MLayout.Node>();
            foreach (CNodeIndex node in nodes)
            {
                MLayout.Node msaglNode = new MLayout.Node(
                    MGeometry.Curves.CurveFactory.CreateRectangle(Math.Max(node.Width, 1), Math.Max(node.Height, 1), new MGeometry.Point(0, 0)), node);
                map.Add(node, msaglNode);
                graph.Nodes.Add(msaglNode);
            }
            foreach (CEdgeIndex edge in edges)
            {
                if (edge.Source != edge.Target)
                    graph.Edges.Add(new MLayout.Edge(map[edge.Source], map[edge.Target]));
            }
            Microsoft.Msagl.Miscellaneous.LayoutHelpers.CalculateLayout(graph, settings, null);
            foreach (KeyValuePair<CNodeIndex, MLayout.Node> pair in map)
            {
                // MSAGL's y axis points up; the graph's points down.
                pair.Key.X = pair.Value.Center.X - pair.Key.Width / 2;
                pair.Key.Y = -pair.Value.Center.Y - pair.Key.Height / 2;
            }
        }

        private static IEnumerable<List<CNodeIndex>> Components(CGraph graph)
        {
            Dictionary<CNodeIndex, List<CNodeIndex>> neighbours = graph.Nodes.ToDictionary(n => n, n => new List<CNodeIndex>());
            foreach (CEdgeIndex edge in graph.Edges)
            {
                neighbours[edge.Source].Add(edge.Target);
                neighbours[edge.Target].Add(edge.Source);
            }
            HashSet<CNodeIndex> seen = new HashSet<CNodeIndex>();
            foreach (CNodeIndex start in graph.Nodes)
            {
                if (!seen.Add(start))
                    continue;
                List<CNodeIndex> component = new List<CNodeIndex>();
                Queue<CNodeIndex> queue = new Queue<CNodeIndex>();
                queue.Enqueue(start);
                while (queue.Count > 0)
                {
                    CNodeIndex node = queue.Dequeue();
                    component.Add(node);
                    foreach (CNodeIndex next in neighbours[node])
                    {
                        if (seen.Add(next))
                            queue.Enqueue(next);
                    }
                }
                yield return component;
            }
        }
    }

    /// <summary>
    /// Layered layout: ObjectDistance between nodes of a layer, LayerDistance between layers.
    /// </summary>
    public class CHierarchical : CLayout
    {
        public double ObjectDistance { get; set; }

        public double LayerDistance { get; set; }

        internal override void LayoutComponent(List<CNodeIndex> nodes, List<CEdgeIndex> edges)
        {
            Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings settings = new Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings();
            settings.NodeSeparation = ObjectDistance;
            settings.LayerSeparation = LayerDistance;
            LayoutWithMsagl(nodes, edges, settings);
        }
    }

    /// <summary>
    /// Force-directed (symmetric) layout by multidimensional scaling, with node overlaps removed.
    /// </summary>
    public class CSymmetric : CLayout
    {
        public enum ETuning
        {
            TUNING_QUALITY
        }

        public int Quality { get; set; }

        public ETuning Tuning { get; set; }

        internal override void LayoutComponent(List<CNodeIndex> nodes, List<CEdgeIndex> edges)
        {
            Microsoft.Msagl.Layout.MDS.MdsLayoutSettings settings = new Microsoft.Msagl.Layout.MDS.MdsLayoutSettings();
            settings.RemoveOverlaps = true;
            LayoutWithMsagl(nodes, edges, settings);
        }
    }

    /// <summary>
    /// Orthogonal layout: the layered layout with Distance between nodes and layers and edges routed in right angles.
    /// </summary>
    public class COrthogonal : CLayout
    {
        public double Distance { get; set; }

        public double Overhang { get; set; }

        public int QualityCrossMin { get; set; }

        internal override void LayoutComponent(List<CNodeIndex> nodes, List<CEdgeIndex> edges)
        {
            Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings settings = new Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings();
            settings.NodeSeparation = Distance;
            settings.LayerSeparation = Distance;
            settings.EdgeRoutingSettings.EdgeRoutingMode = Microsoft.Msagl.Core.Routing.EdgeRoutingMode.Rectilinear;
            LayoutWithMsagl(nodes, edges, settings);
        }
    }

    /// <summary>
    /// Circular layout: the nodes of a component on one circle, ObjectDistance apart.
    /// </summary>
    public class CCircular : CLayout
    {
        public double LayerDistance { get; set; }

        public double CircleDistance { get; set; }

        public double ObjectDistance { get; set; }

        internal override void LayoutComponent(List<CNodeIndex> nodes, List<CEdgeIndex> edges)
        {
            if (nodes.Count == 1)
            {
                nodes[0].X = 0;
                nodes[0].Y = 0;
                return;
            }
            // Neighbours on the circle are at least one node diagonal plus ObjectDistance apart (centre to centre).
            double step = nodes.Max(n => Math.Sqrt(n.Width * n.Width + n.Height * n.Height)) + ObjectDistance;
            double angle = 2 * Math.PI / nodes.Count;
            double radius = step / 2 / Math.Sin(angle / 2);
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].X = radius * Math.Cos(i * angle) - nodes[i].Width / 2;
                nodes[i].Y = radius * Math.Sin(i * angle) - nodes[i].Height / 2;
            }
        }
    }
}
