// Stand-in for the yFiles graph library: a graph that shows the nodes and edges of another graph that its predicates accept,
// and the overview control that shows a graph control's whole content.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using yWorks.Geometry;
using yWorks.Graph.Styles;

namespace yWorks.Graph
{
    /// <summary>
    /// A view of the full graph: a node shows while the node predicate accepts it, an edge while the edge predicate accepts it
    /// and both its nodes show. The predicates are read again when NodePredicateChanged or EdgePredicateChanged is called;
    /// changes go to the full graph.
    /// </summary>
    public class FilteredGraphWrapper : IGraph
    {
        private readonly Predicate<INode> m_nodePredicate;
        private readonly Predicate<IEdge> m_edgePredicate;
        private readonly HashSet<INode> m_hiddenNodes = new HashSet<INode>();
        private readonly HashSet<IEdge> m_hiddenEdges = new HashSet<IEdge>();

        public FilteredGraphWrapper(IGraph fullGraph, Predicate<INode> nodePredicate, Predicate<IEdge> edgePredicate)
        {
            FullGraph = fullGraph;
            m_nodePredicate = nodePredicate ?? (n => true);
            m_edgePredicate = edgePredicate ?? (e => true);
            FullGraph.NodeCreated += (s, e) => { if (!m_nodePredicate(e.Item)) m_hiddenNodes.Add(e.Item); else NodeCreated?.Invoke(this, e); };
            FullGraph.EdgeCreated += (s, e) => { if (!m_edgePredicate(e.Item)) m_hiddenEdges.Add(e.Item); else EdgeCreated?.Invoke(this, e); };
            FullGraph.NodeRemoved += (s, e) => { if (!m_hiddenNodes.Remove(e.Item)) NodeRemoved?.Invoke(this, e); };
            NodePredicateChanged();
        }

        public IGraph FullGraph { get; }

        public void NodePredicateChanged()
        {
            m_hiddenNodes.Clear();
            foreach (INode node in FullGraph.Nodes)
                if (!m_nodePredicate(node))
                    m_hiddenNodes.Add(node);
            EdgePredicateChanged();
        }

        public void EdgePredicateChanged()
        {
            m_hiddenEdges.Clear();
            foreach (IEdge edge in FullGraph.Edges)
                if (!m_edgePredicate(edge))
                    m_hiddenEdges.Add(edge);
        }

        private bool Shows(INode node) => !m_hiddenNodes.Contains(node);

        private bool Shows(IEdge edge) => !m_hiddenEdges.Contains(edge) && Shows(edge.GetSourceNode()) && Shows(edge.GetTargetNode());

        private bool Shows(ILabel label) => label.Owner is INode node ? Shows(node) : !(label.Owner is IEdge edge) || Shows(edge);

        private static IListEnumerable<T> List<T>(IEnumerable<T> items)
        {
            var list = new ListEnumerable<T>();
            list.Items.AddRange(items);
            return list;
        }

        public IListEnumerable<INode> Nodes => List(FullGraph.Nodes.Where(Shows));

        public IListEnumerable<IEdge> Edges => List(FullGraph.Edges.Where(Shows));

        public IListEnumerable<ILabel> Labels => List(FullGraph.Labels.Where(Shows));

        public IEdgeDefaults EdgeDefaults => FullGraph.EdgeDefaults;

        public event EventHandler<ItemEventArgs<INode>> NodeCreated;

        public event EventHandler<ItemEventArgs<IEdge>> EdgeCreated;

        public event EventHandler<ItemEventArgs<INode>> NodeRemoved;

        public INode CreateNode(RectD layout, INodeStyle style, object tag) => FullGraph.CreateNode(layout, style, tag);

        public IEdge CreateEdge(INode source, INode target, IEdgeStyle style, object tag) => FullGraph.CreateEdge(source, target, style, tag);

        public ILabel AddLabel(ILabelOwner owner, string text, ILabelStyle style, SizeD preferredSize, object tag) => FullGraph.AddLabel(owner, text, style, preferredSize, tag);

        public void SetNodeLayout(INode node, RectD layout) => FullGraph.SetNodeLayout(node, layout);

        public void SetStyle(INode node, INodeStyle style) => FullGraph.SetStyle(node, style);

        public void SetStyle(IEdge edge, IEdgeStyle style) => FullGraph.SetStyle(edge, style);

        public void SetStyle(ILabel label, ILabelStyle style) => FullGraph.SetStyle(label, style);

        public void ClearBends(IEdge edge) => FullGraph.ClearBends(edge);

        public IBend AddBend(IEdge edge, PointD location, int index) => FullGraph.AddBend(edge, location, index);

        public void Remove(IModelItem item) => FullGraph.Remove(item);

        public bool Contains(IModelItem item)
        {
            if (!FullGraph.Contains(item))
                return false;
            switch (item)
            {
                case INode node: return Shows(node);
                case IEdge edge: return Shows(edge);
                case ILabel label: return Shows(label);
                default: return true;
            }
        }

        public IEnumerable<IEdge> EdgesAt(IPortOwner owner) => FullGraph.EdgesAt(owner).Where(Shows);
    }
}

namespace yWorks.Controls
{
    /// <summary>
    /// Shows the whole content of a graph control, fitted into this control.
    /// </summary>
    public class GraphOverviewControl : CanvasControl
    {
        private GraphControl m_graphControl;

        public GraphControl GraphControl
        {
            get => m_graphControl;
            set
            {
                m_graphControl = value;
                Invalidate();
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (m_graphControl == null)
            {
                base.OnPaint(e);
                return;
            }
            m_graphControl.UpdateContentRect();
            RectD content = m_graphControl.ContentRect;
            if (content.IsEmpty || content.Width <= 0 || content.Height <= 0 || Width <= 0 || Height <= 0)
                return;
            double zoom = Math.Min(Width / content.Width, Height / content.Height);
            m_graphControl.Render(e.Graphics, content, zoom);
            RectD viewport = m_graphControl.Viewport;
            using (var pen = new Pen(Color.SteelBlue))
                e.Graphics.DrawRectangle(pen, (float) ((viewport.X - content.X) * zoom), (float) ((viewport.Y - content.Y) * zoom),
                    (float) (viewport.Width * zoom), (float) (viewport.Height * zoom));
        }
    }
}
