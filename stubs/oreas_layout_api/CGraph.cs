// Stand-in for the oreas layout library's graph: sized nodes (top-left positions) and edges between them.
using System.Collections.Generic;
using System.Drawing;

namespace oreas_layout_api
{
    public class CNodeIndex
    {
        internal CNodeIndex(int index, double width, double height, double x, double y)
        {
            Index = index;
            Width = width;
            Height = height;
            X = x;
            Y = y;
        }

        internal int Index { get; }

        internal double Width { get; }

        internal double Height { get; }

        internal double X { get; set; }

        internal double Y { get; set; }
    }

    public class CEdgeIndex
    {
        internal CEdgeIndex(CNodeIndex source, CNodeIndex target)
        {
            Source = source;
            Target = target;
        }

        internal CNodeIndex Source { get; }

        internal CNodeIndex Target { get; }
    }

    public class CGraph
    {
        public enum EEdgeType
        {
            EDGE_OPEN
        }

        /// <summary>
        /// Error code of an edge whose end is not a node of this graph.
        /// </summary>
        public const int ERROR_UNKNOWN_NODE = 2;

        internal readonly List<CNodeIndex> Nodes = new List<CNodeIndex>();
        internal readonly List<CEdgeIndex> Edges = new List<CEdgeIndex>();

        public void clear()
        {
            Nodes.Clear();
            Edges.Clear();
        }

        public CNodeIndex createNode(double width, double height, double x, double y)
        {
            CNodeIndex node = new CNodeIndex(Nodes.Count, width, height, x, y);
            Nodes.Add(node);
            return node;
        }

        public CEdgeIndex createEdge(CNodeIndex source, CNodeIndex target, EEdgeType type)
        {
            if (source == null || target == null || !Nodes.Contains(source) || !Nodes.Contains(target))
                throw new CException(ERROR_UNKNOWN_NODE, "The edge's end is not a node of this graph.");
            CEdgeIndex edge = new CEdgeIndex(source, target);
            Edges.Add(edge);
            return edge;
        }

        /// <summary>
        /// Top-left corner of the node.
        /// </summary>
        public PointF position(CNodeIndex node)
        {
            return new PointF((float)node.X, (float)node.Y);
        }

        /// <summary>
        /// The rectangle that holds every node.
        /// </summary>
        public RectangleF BoundingBox
        {
            get
            {
                if (Nodes.Count == 0)
                    return RectangleF.Empty;
                double left = double.MaxValue, top = double.MaxValue, right = double.MinValue, bottom = double.MinValue;
                foreach (CNodeIndex node in Nodes)
                {
                    left = System.Math.Min(left, node.X);
                    top = System.Math.Min(top, node.Y);
                    right = System.Math.Max(right, node.X + node.Width);
                    bottom = System.Math.Max(bottom, node.Y + node.Height);
                }
                return RectangleF.FromLTRB((float)left, (float)top, (float)right, (float)bottom);
            }
        }
    }
}
