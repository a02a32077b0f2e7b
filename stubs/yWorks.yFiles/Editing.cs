// Stand-in for the yFiles graph library: the selection, current item and input handling of the graph control, the graph's
// defaults, decorator and undo engine, the label models, and the model manager's painting groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;

namespace yWorks.Graph
{
    public interface ILabelModelParameter
    {
    }

    public interface ILabelDefaults
    {
        ILabelModelParameter LayoutParameter { get; set; }
    }

    public interface IEdgeDefaults
    {
        ILabelDefaults Labels { get; }
    }

    internal class LabelDefaults : ILabelDefaults
    {
        public ILabelModelParameter LayoutParameter { get; set; }
    }

    internal class EdgeDefaults : IEdgeDefaults
    {
        public ILabelDefaults Labels { get; } = new LabelDefaults();
    }

    /// <summary>
    /// A lookup slot: an implementation set for it, or hidden.
    /// </summary>
    public class LookupDecorator<T> where T : class
    {
        public T Implementation { get; private set; }

        public bool Hidden { get; private set; }

        public void SetImplementation(T implementation)
        {
            Implementation = implementation;
            Hidden = false;
        }

        public void HideImplementation(Predicate<INode> predicate)
        {
            Implementation = null;
            Hidden = true;
        }
    }

    public interface IEdgePathCropper
    {
    }

    public class PortDecorator
    {
        public LookupDecorator<IEdgePathCropper> EdgePathCropperDecorator { get; } = new LookupDecorator<IEdgePathCropper>();
    }

    public class NodeDecorator
    {
        public LookupDecorator<object> SelectionDecorator { get; } = new LookupDecorator<object>();

        public LookupDecorator<object> FocusIndicatorDecorator { get; } = new LookupDecorator<object>();
    }

    public class GraphDecorator
    {
        public PortDecorator PortDecorator { get; } = new PortDecorator();

        public NodeDecorator NodeDecorator { get; } = new NodeDecorator();
    }

    /// <summary>
    /// The undo engine of a graph; the stand-in records no changes, so there is nothing to undo or redo.
    /// </summary>
    public class UndoEngine
    {
        public bool CanUndo() => false;

        public bool CanRedo() => false;

        public void Undo()
        {
            throw new InvalidOperationException("Nothing to undo");
        }

        public void Redo()
        {
            throw new InvalidOperationException("Nothing to redo");
        }
    }

    public static class GraphEditingExtensions
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IGraph, GraphDecorator> s_decorators =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IGraph, GraphDecorator>();
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IGraph, UndoEngine> s_undoEngines =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IGraph, UndoEngine>();

        public static GraphDecorator GetDecorator(this IGraph graph) => s_decorators.GetValue(Unwrap(graph), g => new GraphDecorator());

        public static UndoEngine GetUndoEngine(this IGraph graph) => s_undoEngines.GetValue(Unwrap(graph), g => new UndoEngine());

        /// <summary>
        /// Repaints every graph control that shows the graph.
        /// </summary>
        public static void InvalidateDisplays(this IGraph graph)
        {
            foreach (Controls.GraphControl control in Controls.GraphControl.Shown(Unwrap(graph)))
                control.Invalidate();
        }

        /// <summary>
        /// What a node offers of the requested kind: its style's shape geometry, else null.
        /// </summary>
        public static object Lookup(this INode node, Type type)
        {
            if (type == typeof(Styles.IShapeGeometry) && node.Style != null)
                return node.Style.Renderer.GetShapeGeometry(node, node.Style);
            return null;
        }

        internal static IGraph Unwrap(IGraph graph) => graph is FilteredGraphWrapper wrapper ? Unwrap(wrapper.FullGraph) : graph;
    }
}

namespace yWorks.Graph.LabelModels
{
    [Flags]
    public enum EdgeSides
    {
        OnEdge = 1,
        AboveEdge = 2,
        BelowEdge = 4,
        LeftOfEdge = 8,
        RightOfEdge = 16
    }

    internal class EdgeLabelParameter : ILabelModelParameter
    {
        public int SegmentIndex { get; set; }

        public double Ratio { get; set; } = 0.5;

        public double Distance { get; set; }

        public EdgeSides Sides { get; set; }
    }

    public class EdgePathLabelModel
    {
        public double Distance { get; set; }

        public ILabelModelParameter CreateDefaultParameter() => new EdgeLabelParameter { Distance = Distance, Sides = EdgeSides.AboveEdge };
    }

    public class EdgeSegmentLabelModel
    {
        public double Distance { get; set; }

        public bool AutoRotation { get; set; }

        public ILabelModelParameter CreateParameterFromSource(int segmentIndex, double segmentRatio, EdgeSides sides) =>
            new EdgeLabelParameter { SegmentIndex = segmentIndex, Ratio = segmentRatio, Distance = Distance, Sides = sides };
    }
}

namespace yWorks.Controls
{
    public enum ScrollBarVisibility
    {
        Never,
        AsNeeded,
        Always
    }

    /// <summary>
    /// The selected items of a graph control, one set per item type.
    /// </summary>
    public class ItemSelection<T> : IEnumerable<T> where T : class, IModelItem
    {
        private readonly List<T> m_items = new List<T>();
        private readonly Action m_changed;

        internal ItemSelection(Action changed)
        {
            m_changed = changed;
        }

        public int Count => m_items.Count;

        public bool IsSelected(T item) => m_items.Contains(item);

        public void SetSelected(T item, bool selected)
        {
            if (selected && !m_items.Contains(item))
                m_items.Add(item);
            else if (!selected)
                m_items.Remove(item);
            else
                return;
            m_changed?.Invoke();
        }

        public void Clear()
        {
            m_items.Clear();
            m_changed?.Invoke();
        }

        public IEnumerator<T> GetEnumerator() => m_items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GraphSelection : IEnumerable<IModelItem>
    {
        internal GraphSelection(Action changed)
        {
            SelectedNodes = new ItemSelection<INode>(changed);
            SelectedEdges = new ItemSelection<IEdge>(changed);
            SelectedLabels = new ItemSelection<ILabel>(changed);
        }

        public ItemSelection<INode> SelectedNodes { get; }

        public ItemSelection<IEdge> SelectedEdges { get; }

        public ItemSelection<ILabel> SelectedLabels { get; }

        public int Count => SelectedNodes.Count + SelectedEdges.Count + SelectedLabels.Count;

        public bool IsSelected(IModelItem item) =>
            item is INode n ? SelectedNodes.IsSelected(n) : item is IEdge e ? SelectedEdges.IsSelected(e) : item is ILabel l && SelectedLabels.IsSelected(l);

        public void SetSelected(IModelItem item, bool selected)
        {
            switch (item)
            {
                case INode node: SelectedNodes.SetSelected(node, selected); break;
                case IEdge edge: SelectedEdges.SetSelected(edge, selected); break;
                case ILabel label: SelectedLabels.SetSelected(label, selected); break;
            }
        }

        public void Clear()
        {
            SelectedNodes.Clear();
            SelectedEdges.Clear();
            SelectedLabels.Clear();
        }

        public IEnumerator<IModelItem> GetEnumerator() =>
            SelectedNodes.Cast<IModelItem>().Concat(SelectedEdges).Concat(SelectedLabels).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// The painting groups of a graph control: edges, edge labels, nodes, node labels, painted in their order.
    /// </summary>
    public class GraphModelManager
    {
        private readonly List<PaintGroup> m_order = new List<PaintGroup>();

        internal GraphModelManager()
        {
            EdgeGroup = Add();
            EdgeLabelGroup = Add();
            NodeGroup = Add();
            NodeLabelGroup = Add();
        }

        public ICanvasObjectGroup EdgeGroup { get; }

        public ICanvasObjectGroup EdgeLabelGroup { get; }

        public ICanvasObjectGroup NodeGroup { get; }

        public ICanvasObjectGroup NodeLabelGroup { get; }

        internal IEnumerable<ICanvasObjectGroup> Order => m_order;

        private PaintGroup Add()
        {
            var group = new PaintGroup(this);
            m_order.Add(group);
            return group;
        }

        private class PaintGroup : CanvasObjectGroup
        {
            private readonly GraphModelManager m_owner;

            public PaintGroup(GraphModelManager owner)
            {
                m_owner = owner;
            }

            public override ICanvasObject Below(ICanvasObject reference)
            {
                if (reference is PaintGroup other && m_owner.m_order.Contains(other))
                {
                    m_owner.m_order.Remove(this);
                    m_owner.m_order.Insert(m_owner.m_order.IndexOf(other), this);
                }
                return this;
            }
        }
    }
}
