// Stand-in for the yFiles graph library: the layout algorithms the dependency explorer picks, computed by MSAGL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;
using MGeometry = Microsoft.Msagl.Core.Geometry;
using MLayout = Microsoft.Msagl.Core.Layout;

namespace yWorks.Layout
{
    public interface ILayoutAlgorithm
    {
        /// <summary>
        /// Places the nodes of graph (sets their layouts) and the bends of its edges.
        /// </summary>
        void ApplyLayout(IGraph graph);
    }

    /// <summary>
    /// Copies the graph to an MSAGL geometry graph, lets MSAGL lay it out and writes the node
    /// places and edge bends back.
    /// </summary>
    public abstract class MsaglLayoutBase : ILayoutAlgorithm
    {
        protected abstract Microsoft.Msagl.Core.Layout.LayoutAlgorithmSettings CreateSettings(int nodeCount);

        protected virtual bool KeepBends => false;

        public void ApplyLayout(IGraph graph)
        {
            if (graph.Nodes.Count == 0)
                return;
            var geometry = new MLayout.GeometryGraph();
            var map = new Dictionary<INode, MLayout.Node>();
            foreach (INode node in graph.Nodes)
            {
                double width = Math.Max(node.Layout.Width, 1), height = Math.Max(node.Layout.Height, 1);
                var curve = MGeometry.Curves.CurveFactory.CreateRectangle(width, height, new MGeometry.Point(0, 0));
                var msaglNode = new MLayout.Node(curve, node);
                map.Add(node, msaglNode);
                geometry.Nodes.Add(msaglNode);
            }
            var edges = new Dictionary<IEdge, MLayout.Edge>();
            foreach (IEdge edge in graph.Edges)
            {
                INode source = edge.GetSourceNode(), target = edge.GetTargetNode();
                if (source == null || target == null || source == target)
                    continue;
                var msaglEdge = new MLayout.Edge(map[source], map[target]);
                edges.Add(edge, msaglEdge);
                geometry.Edges.Add(msaglEdge);
            }

            Microsoft.Msagl.Miscellaneous.LayoutHelpers.CalculateLayout(geometry, CreateSettings(graph.Nodes.Count), null);

            foreach (var pair in map)
            {
                MGeometry.Point center = pair.Value.Center;
                // MSAGL's y axis points up, the graph's down.
                graph.SetNodeLayout(pair.Key, new RectD(center.X - pair.Key.Layout.Width / 2, -center.Y - pair.Key.Layout.Height / 2, pair.Key.Layout.Width, pair.Key.Layout.Height));
            }
            foreach (IEdge edge in graph.Edges)
            {
                graph.ClearBends(edge);
                if (!KeepBends || !edges.TryGetValue(edge, out MLayout.Edge msaglEdge) || msaglEdge.Curve == null)
                    continue;
                if (msaglEdge.Curve is MGeometry.Curves.Polyline polyline)
                {
                    var points = polyline.ToList();
                    for (int i = 1; i < points.Count - 1; i++)
                        graph.AddBend(edge, new PointD(points[i].X, -points[i].Y), -1);
                }
                else if (msaglEdge.Curve is MGeometry.Curves.Curve composite)
                {
                    var segments = composite.Segments;
                    for (int i = 0; i < segments.Count - 1; i++)
                        graph.AddBend(edge, new PointD(segments[i].End.X, -segments[i].End.Y), -1);
                }
            }
        }
    }

    public static class LayoutExtensions
    {
        public static void ApplyLayout(this IGraph graph, ILayoutAlgorithm layout)
        {
            layout.ApplyLayout(graph);
        }

        /// <summary>
        /// Applies the layout at once (no animation) and fits the graph into the control.
        /// </summary>
        public static Task MorphLayout(this GraphControl control, ILayoutAlgorithm layout, TimeSpan duration)
        {
            layout.ApplyLayout(control.Graph);
            control.UpdateContentRect();
            control.Invalidate();
            return Task.CompletedTask;
        }
    }
}

namespace yWorks.Layout.Hierarchic
{
    /// <summary>
    /// Layers along the edge direction (MSAGL's Sugiyama layout).
    /// </summary>
    public class HierarchicLayout : MsaglLayoutBase
    {
        public double MinimumLayerDistance { get; set; } = 50;

        public double NodeToNodeDistance { get; set; } = 30;

        protected override bool KeepBends => true;

        protected override Microsoft.Msagl.Core.Layout.LayoutAlgorithmSettings CreateSettings(int nodeCount)
        {
            return new Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings
            {
                LayerSeparation = MinimumLayerDistance,
                NodeSeparation = NodeToNodeDistance,
                EdgeRoutingSettings = { EdgeRoutingMode = Microsoft.Msagl.Core.Routing.EdgeRoutingMode.StraightLine }
            };
        }
    }
}

namespace yWorks.Layout.Orthogonal
{
    public enum LayoutStyle
    {
        Normal,
        Uniform,
        Box,
        Mixed,
        FixedMixed,
        FixedBox
    }

    public class EdgeLayoutDescriptor
    {
        public double MinimumFirstSegmentLength { get; set; }

        public double MinimumSegmentLength { get; set; }

        public double MinimumLastSegmentLength { get; set; }
    }

    /// <summary>
    /// Layers with edges routed in horizontal and vertical segments (MSAGL's Sugiyama layout with
    /// rectilinear routing).
    /// </summary>
    public class OrthogonalLayout : MsaglLayoutBase
    {
        public LayoutStyle LayoutStyle { get; set; }

        public double GridSpacing { get; set; } = 20;

        public bool SubgraphLayoutEnabled { get; set; }

        public bool EdgeLengthReduction { get; set; }

        public bool OptimizePerceivedBends { get; set; }

        public bool CrossingReduction { get; set; }

        public bool Randomization { get; set; }

        public bool FaceMaximization { get; set; }

        public bool FromSketchMode { get; set; }

        public bool LabelingEnabled { get; set; }

        public bool ConsiderNodeLabels { get; set; }

        public EdgeLayoutDescriptor EdgeLayoutDescriptor { get; } = new EdgeLayoutDescriptor();

        protected override bool KeepBends => true;

        protected override Microsoft.Msagl.Core.Layout.LayoutAlgorithmSettings CreateSettings(int nodeCount)
        {
            return new Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings
            {
                LayerSeparation = GridSpacing * 2,
                NodeSeparation = GridSpacing,
                EdgeRoutingSettings = { EdgeRoutingMode = Microsoft.Msagl.Core.Routing.EdgeRoutingMode.Rectilinear }
            };
        }
    }
}

namespace yWorks.Layout.Organic
{
    /// <summary>
    /// Force-directed placement (MSAGL's multidimensional scaling), nodes kept apart.
    /// </summary>
    public class OrganicLayout : MsaglLayoutBase
    {
        public double MinimumNodeDistance { get; set; } = 10;

        public double CompactnessFactor { get; set; } = 0.5;

        public bool NodeOverlapsAllowed { get; set; }

        public bool NodeEdgeOverlapAvoided { get; set; }

        public double PreferredEdgeLength { get; set; } = 40;

        protected override Microsoft.Msagl.Core.Layout.LayoutAlgorithmSettings CreateSettings(int nodeCount)
        {
            return new Microsoft.Msagl.Layout.MDS.MdsLayoutSettings
            {
                NodeSeparation = MinimumNodeDistance,
                RemoveOverlaps = !NodeOverlapsAllowed,
                EdgeRoutingSettings = { EdgeRoutingMode = Microsoft.Msagl.Core.Routing.EdgeRoutingMode.StraightLine }
            };
        }
    }
}

namespace yWorks.Layout.Radial
{
    /// <summary>
    /// Rings around the centre (MSAGL's multidimensional scaling from the graph distances).
    /// </summary>
    public class RadialLayout : MsaglLayoutBase
    {
        protected override Microsoft.Msagl.Core.Layout.LayoutAlgorithmSettings CreateSettings(int nodeCount)
        {
            return new Microsoft.Msagl.Layout.MDS.MdsLayoutSettings
            {
                RemoveOverlaps = true,
                EdgeRoutingSettings = { EdgeRoutingMode = Microsoft.Msagl.Core.Routing.EdgeRoutingMode.StraightLine }
            };
        }
    }
}

namespace yWorks.Layout.Circular
{
    /// <summary>
    /// All nodes on one circle, in graph order, at least MinimumNodeDistance apart.
    /// </summary>
    public class SingleCycleLayout : ILayoutAlgorithm
    {
        public double MinimumNodeDistance { get; set; } = 30;

        public void ApplyLayout(IGraph graph)
        {
            var nodes = graph.Nodes.ToList();
            if (nodes.Count == 0)
                return;
            double circumference = nodes.Sum(n => Math.Max(n.Layout.Width, n.Layout.Height) + MinimumNodeDistance);
            double radius = nodes.Count == 1 ? 0 : circumference / (2 * Math.PI);
            double angle = 0;
            foreach (INode node in nodes)
            {
                double step = (Math.Max(node.Layout.Width, node.Layout.Height) + MinimumNodeDistance) / circumference * 2 * Math.PI;
                angle += step / 2;
                double x = radius * Math.Cos(angle), y = radius * Math.Sin(angle);
                graph.SetNodeLayout(node, new RectD(x - node.Layout.Width / 2, y - node.Layout.Height / 2, node.Layout.Width, node.Layout.Height));
                angle += step / 2;
            }
            foreach (IEdge edge in graph.Edges)
                graph.ClearBends(edge);
        }
    }
}
