// Stand-in for the GLEE graph layout library: a graph of sized nodes and edges, laid out in layers by MSAGL.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Glee.Splines;
using MLayout = Microsoft.Msagl.Core.Layout;

namespace Microsoft.Glee.Splines
{
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }

    /// <summary>
    /// Boundary of a node.
    /// </summary>
    public interface ICurve
    {
        double Width { get; }

        double Height { get; }
    }

    internal class Ellipse : ICurve
    {
        public Ellipse(double axisA, double axisB, Point center)
        {
            AxisA = axisA;
            AxisB = axisB;
            Center = center;
        }

        public double AxisA { get; }

        public double AxisB { get; }

        public Point Center { get; }

        public double Width => 2 * AxisA;

        public double Height => 2 * AxisB;
    }

    public static class CurveFactory
    {
        /// <summary>
        /// An ellipse with the given half axes (horizontal, vertical) around the center.
        /// </summary>
        public static ICurve CreateEllipse(double radiusInXDirection, double radiusInYDirection, Point center)
        {
            return new Ellipse(radiusInXDirection, radiusInYDirection, center);
        }
    }
}

namespace Microsoft.Glee
{
    public class Node
    {
        public Node(string id, ICurve boundaryCurve)
        {
            Id = id;
            BoundaryCurve = boundaryCurve;
        }

        public string Id { get; }

        public ICurve BoundaryCurve { get; }

        /// <summary>
        /// Center after layout.
        /// </summary>
        public Point Center { get; internal set; }

        public double Width { get; internal set; }

        public double Height { get; internal set; }
    }

    public class Edge
    {
        public Edge(Node source, Node target)
        {
            Source = source;
            Target = target;
        }

        public Node Source { get; }

        public Node Target { get; }
    }

    public class GleeGraph
    {
        private readonly List<Node> m_nodes = new List<Node>();
        private readonly List<Edge> m_edges = new List<Edge>();

        public double MinNodeHeight { get; set; }

        public double MinNodeWidth { get; set; }

        public bool OptimizeLabelPositions { get; set; }

        public void AddNode(Node node)
        {
            m_nodes.Add(node);
        }

        public void AddEdge(Edge edge)
        {
            m_edges.Add(edge);
        }

        public Node FindNode(string id)
        {
            return m_nodes.FirstOrDefault(n => n.Id == id);
        }

        public IEnumerable<Node> CollectAllNodes()
        {
            return m_nodes;
        }

        /// <summary>
        /// Places the nodes in layers along the edges; each node is at least MinNodeWidth by
        /// MinNodeHeight.
        /// </summary>
        public void CalculateLayout()
        {
            var graph = new MLayout.GeometryGraph();
            var map = new Dictionary<Node, MLayout.Node>();
            foreach (Node node in m_nodes)
            {
                double width = System.Math.Max(node.BoundaryCurve.Width, MinNodeWidth);
                double height = System.Math.Max(node.BoundaryCurve.Height, MinNodeHeight);
                var curve = Microsoft.Msagl.Core.Geometry.Curves.CurveFactory.CreateEllipse(width / 2, height / 2, new Microsoft.Msagl.Core.Geometry.Point(0, 0));
                var msaglNode = new MLayout.Node(curve, node);
                map.Add(node, msaglNode);
                graph.Nodes.Add(msaglNode);
            }
            foreach (Edge edge in m_edges.Where(e => e.Source != null && e.Target != null))
            {
                graph.Edges.Add(new MLayout.Edge(map[edge.Source], map[edge.Target]));
            }

            var settings = new Microsoft.Msagl.Layout.Layered.SugiyamaLayoutSettings();
            Microsoft.Msagl.Miscellaneous.LayoutHelpers.CalculateLayout(graph, settings, null);

            foreach (var pair in map)
            {
                pair.Key.Center = new Point(pair.Value.Center.X, pair.Value.Center.Y);
                pair.Key.Width = pair.Value.Width;
                pair.Key.Height = pair.Value.Height;
            }
        }
    }
}
