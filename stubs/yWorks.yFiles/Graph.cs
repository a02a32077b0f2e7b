// Stand-in for the yFiles graph library: the graph model (nodes, edges, ports, labels) and its default implementation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using yWorks.Geometry;
using yWorks.Graph.Styles;

namespace yWorks.Graph
{
    public interface IModelItem
    {
        object Tag { get; set; }
    }

    public interface ILabelOwner : IModelItem
    {
        IListEnumerable<ILabel> Labels { get; }
    }

    public interface IPortOwner : IModelItem
    {
        IListEnumerable<IPort> Ports { get; }
    }

    public interface INode : IPortOwner, ILabelOwner
    {
        IRectangle Layout { get; }

        INodeStyle Style { get; }
    }

    public interface IPort : IModelItem
    {
        IPortOwner Owner { get; }
    }

    public interface IBend : IModelItem
    {
        IPoint Location { get; }

        IEdge Owner { get; }
    }

    public interface IEdge : IPortOwner, ILabelOwner
    {
        IPort SourcePort { get; }

        IPort TargetPort { get; }

        IListEnumerable<IBend> Bends { get; }

        IEdgeStyle Style { get; }
    }

    public interface ILabel : IModelItem
    {
        ILabelOwner Owner { get; }

        string Text { get; }

        ILabelStyle Style { get; }

        SizeD PreferredSize { get; }
    }

    public interface IListEnumerable<T> : IEnumerable<T>
    {
        int Count { get; }

        T this[int index] { get; }
    }

    public class ItemEventArgs<T> : EventArgs
    {
        public ItemEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }

    public interface IGraph
    {
        IListEnumerable<INode> Nodes { get; }

        IListEnumerable<IEdge> Edges { get; }

        IListEnumerable<ILabel> Labels { get; }

        IEdgeDefaults EdgeDefaults { get; }

        INode CreateNode(RectD layout, INodeStyle style, object tag);

        IEdge CreateEdge(INode source, INode target, IEdgeStyle style, object tag);

        ILabel AddLabel(ILabelOwner owner, string text, ILabelStyle style, SizeD preferredSize, object tag);

        void SetNodeLayout(INode node, RectD layout);

        void SetStyle(INode node, INodeStyle style);

        void SetStyle(IEdge edge, IEdgeStyle style);

        void SetStyle(ILabel label, ILabelStyle style);

        void ClearBends(IEdge edge);

        IBend AddBend(IEdge edge, PointD location, int index);

        void Remove(IModelItem item);

        bool Contains(IModelItem item);

        IEnumerable<IEdge> EdgesAt(IPortOwner owner);

        event EventHandler<ItemEventArgs<INode>> NodeCreated;

        event EventHandler<ItemEventArgs<IEdge>> EdgeCreated;

        event EventHandler<ItemEventArgs<INode>> NodeRemoved;
    }

    internal class ListEnumerable<T> : IListEnumerable<T>
    {
        internal readonly List<T> Items = new List<T>();

        public int Count => Items.Count;

        public T this[int index] => Items[index];

        public IEnumerator<T> GetEnumerator() => Items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal class Port : IPort
    {
        public Port(IPortOwner owner)
        {
            Owner = owner;
        }

        public IPortOwner Owner { get; }

        public object Tag { get; set; }
    }

    internal class Bend : IBend
    {
        public IPoint Location { get; set; }

        public IEdge Owner { get; set; }

        public object Tag { get; set; }
    }

    internal class Node : INode
    {
        internal readonly ListEnumerable<IPort> PortList = new ListEnumerable<IPort>();
        internal readonly ListEnumerable<ILabel> LabelList = new ListEnumerable<ILabel>();

        public MutableRectangle MutableLayout { get; } = new MutableRectangle();

        public IRectangle Layout => MutableLayout;

        public INodeStyle Style { get; set; }

        public IListEnumerable<IPort> Ports => PortList;

        public IListEnumerable<ILabel> Labels => LabelList;

        public object Tag { get; set; }
    }

    internal class Edge : IEdge
    {
        internal readonly ListEnumerable<IBend> BendList = new ListEnumerable<IBend>();
        internal readonly ListEnumerable<ILabel> LabelList = new ListEnumerable<ILabel>();

        public IPort SourcePort { get; set; }

        public IPort TargetPort { get; set; }

        public IListEnumerable<IBend> Bends => BendList;

        public IEdgeStyle Style { get; set; }

        public IListEnumerable<IPort> Ports => new ListEnumerable<IPort>();

        public IListEnumerable<ILabel> Labels => LabelList;

        public object Tag { get; set; }
    }

    internal class Label : ILabel
    {
        public ILabelOwner Owner { get; set; }

        public string Text { get; set; }

        public ILabelStyle Style { get; set; }

        public SizeD PreferredSize { get; set; }

        public object Tag { get; set; }
    }

    /// <summary>
    /// The graph: nodes with a rectangle layout, edges between node-centre ports with bends, labels.
    /// </summary>
    public class DefaultGraph : IGraph
    {
        private readonly ListEnumerable<INode> m_nodes = new ListEnumerable<INode>();
        private readonly ListEnumerable<IEdge> m_edges = new ListEnumerable<IEdge>();
        private readonly ListEnumerable<ILabel> m_labels = new ListEnumerable<ILabel>();

        public bool UndoEngineEnabled { get; set; }

        public IEdgeDefaults EdgeDefaults { get; } = new EdgeDefaults();

        public IListEnumerable<INode> Nodes => m_nodes;

        public IListEnumerable<IEdge> Edges => m_edges;

        public IListEnumerable<ILabel> Labels => m_labels;

        public event EventHandler<ItemEventArgs<INode>> NodeCreated;

        public event EventHandler<ItemEventArgs<IEdge>> EdgeCreated;

        public event EventHandler<ItemEventArgs<INode>> NodeRemoved;

        public INode CreateNode(RectD layout, INodeStyle style, object tag)
        {
            var node = new Node { Style = style, Tag = tag };
            node.MutableLayout.Set(layout);
            node.PortList.Items.Add(new Port(node));
            m_nodes.Items.Add(node);
            NodeCreated?.Invoke(this, new ItemEventArgs<INode>(node));
            return node;
        }

        public INode CreateNode(RectD layout, INodeStyle style) => CreateNode(layout, style, null);

        public INode CreateNode(RectD layout) => CreateNode(layout, null, null);

        public IEdge CreateEdge(INode source, INode target, IEdgeStyle style, object tag)
        {
            var edge = new Edge { SourcePort = source.Ports[0], TargetPort = target.Ports[0], Style = style, Tag = tag };
            m_edges.Items.Add(edge);
            EdgeCreated?.Invoke(this, new ItemEventArgs<IEdge>(edge));
            return edge;
        }

        public IEdge CreateEdge(INode source, INode target, IEdgeStyle style) => CreateEdge(source, target, style, null);

        public IEdge CreateEdge(INode source, INode target) => CreateEdge(source, target, null, null);

        public ILabel AddLabel(ILabelOwner owner, string text, ILabelStyle style, SizeD preferredSize, object tag)
        {
            var label = new Label { Owner = owner, Text = text, Style = style, PreferredSize = preferredSize, Tag = tag };
            if (owner is Node node)
                node.LabelList.Items.Add(label);
            else if (owner is Edge edge)
                edge.LabelList.Items.Add(label);
            m_labels.Items.Add(label);
            return label;
        }

        public ILabel AddLabel(ILabelOwner owner, string text, ILabelStyle style) => AddLabel(owner, text, style, SizeD.Empty, null);

        public ILabel AddLabel(ILabelOwner owner, string text) => AddLabel(owner, text, null, SizeD.Empty, null);

        public void SetNodeLayout(INode node, RectD layout) => ((Node) node).MutableLayout.Set(layout);

        public void SetStyle(INode node, INodeStyle style) => ((Node) node).Style = style;

        public void SetStyle(IEdge edge, IEdgeStyle style) => ((Edge) edge).Style = style;

        public void SetStyle(ILabel label, ILabelStyle style) => ((Label) label).Style = style;

        public void ClearBends(IEdge edge) => ((Edge) edge).BendList.Items.Clear();

        public IBend AddBend(IEdge edge, PointD location, int index)
        {
            var bend = new Bend { Location = location, Owner = edge };
            var bends = ((Edge) edge).BendList.Items;
            if (index < 0 || index > bends.Count)
                bends.Add(bend);
            else
                bends.Insert(index, bend);
            return bend;
        }

        public IBend AddBend(IEdge edge, PointD location) => AddBend(edge, location, -1);

        public void Remove(IModelItem item)
        {
            switch (item)
            {
                case INode node:
                    foreach (IEdge edge in EdgesAt(node).ToList())
                        Remove(edge);
                    foreach (ILabel label in node.Labels)
                        m_labels.Items.Remove(label);
                    m_nodes.Items.Remove(node);
                    NodeRemoved?.Invoke(this, new ItemEventArgs<INode>(node));
                    break;
                case IEdge edge:
                    foreach (ILabel label in edge.Labels)
                        m_labels.Items.Remove(label);
                    m_edges.Items.Remove(edge);
                    break;
                case ILabel label:
                    m_labels.Items.Remove(label);
                    if (label.Owner is Node owner)
                        owner.LabelList.Items.Remove(label);
                    else if (label.Owner is Edge edgeOwner)
                        edgeOwner.LabelList.Items.Remove(label);
                    break;
            }
        }

        public bool Contains(IModelItem item) => m_nodes.Items.Contains(item as INode) || m_edges.Items.Contains(item as IEdge) || m_labels.Items.Contains(item as ILabel);

        public IEnumerable<IEdge> EdgesAt(IPortOwner owner) => m_edges.Items.Where(e => e.SourcePort.Owner == owner || e.TargetPort.Owner == owner);

        public IEnumerable<IEdge> InEdgesAt(IPortOwner owner) => m_edges.Items.Where(e => e.TargetPort.Owner == owner);

        public IEnumerable<IEdge> OutEdgesAt(IPortOwner owner) => m_edges.Items.Where(e => e.SourcePort.Owner == owner);

        public void Clear()
        {
            m_edges.Items.Clear();
            m_nodes.Items.Clear();
            m_labels.Items.Clear();
        }
    }

    public static class GraphExtensions
    {
        public static INode GetSourceNode(this IEdge edge) => edge.SourcePort?.Owner as INode;

        public static INode GetTargetNode(this IEdge edge) => edge.TargetPort?.Owner as INode;

        /// <summary>
        /// Ports sit at the centre of their node.
        /// </summary>
        public static PointD GetLocation(this IPort port)
        {
            if (port.Owner is INode node)
                return new PointD(node.Layout.X + node.Layout.Width / 2, node.Layout.Y + node.Layout.Height / 2);
            return new PointD();
        }

        public static IListEnumerable<IEdge> InEdgesAt(this IGraph graph, IPortOwner owner) => ToList(graph.Edges.Where(e => e.TargetPort.Owner == owner));

        public static IListEnumerable<IEdge> OutEdgesAt(this IGraph graph, IPortOwner owner) => ToList(graph.Edges.Where(e => e.SourcePort.Owner == owner));

        private static IListEnumerable<T> ToList<T>(IEnumerable<T> items)
        {
            var list = new ListEnumerable<T>();
            list.Items.AddRange(items);
            return list;
        }

        public static INode CreateNode(this IGraph graph, RectD layout, INodeStyle style) => graph.CreateNode(layout, style, null);

        public static IEdge CreateEdge(this IGraph graph, INode source, INode target, IEdgeStyle style) => graph.CreateEdge(source, target, style, null);

        public static void Clear(this IGraph graph)
        {
            foreach (INode node in graph.Nodes.ToList())
                graph.Remove(node);
        }

        /// <summary>
        /// A label's box: its preferred size centred on its owner (a node's centre, an edge's middle).
        /// </summary>
        public static IOrientedRectangle GetLayout(this ILabel label)
        {
            PointD center = new PointD();
            if (label.Owner is INode node)
                center = new PointD(node.Layout.X + node.Layout.Width / 2, node.Layout.Y + node.Layout.Height / 2);
            else if (label.Owner is IEdge edge)
            {
                PointD s = edge.SourcePort.GetLocation(), t = edge.TargetPort.GetLocation();
                center = new PointD((s.X + t.X) / 2, (s.Y + t.Y) / 2);
            }
            SizeD size = label.PreferredSize;
            if (size.IsEmpty && label.Style != null)
                size = label.Style.Renderer.GetPreferredSize(label, label.Style);
            return new OrientedRectangle(new RectD(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height));
        }
    }
}
