// Stand-in for the yFiles graph library: the command objects, the canvas object tree and the input modes (editor,
// multiplexing) with hit testing of the graph's items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using yWorks.Geometry;
using yWorks.Graph;

namespace yWorks.Controls
{
    /// <summary>
    /// A command the library's controls answer to; commands are shared objects compared by reference.
    /// </summary>
    public interface ICommand
    {
    }

    public interface ICanvasObjectDescriptor
    {
    }

    public interface ICanvasObject
    {
        object UserObject { get; }

        ICanvasObjectDescriptor Descriptor { get; }

        ICanvasObjectGroup Group { get; }

        ICanvasObject Below(ICanvasObject reference);
    }

    public interface ICanvasObjectGroup : ICanvasObject, IEnumerable<ICanvasObject>
    {
        ICanvasObject AddChild(object userObject, ICanvasObjectDescriptor descriptor);
    }

    /// <summary>
    /// A group of canvas objects: each child keeps its user object and descriptor, in the order added.
    /// </summary>
    public class CanvasObjectGroup : ICanvasObjectGroup
    {
        private readonly List<ICanvasObject> m_children = new List<ICanvasObject>();

        public object UserObject => null;

        public ICanvasObjectDescriptor Descriptor => null;

        public ICanvasObjectGroup Group { get; internal set; }

        public virtual ICanvasObject Below(ICanvasObject reference) => this;

        public ICanvasObject AddChild(object userObject, ICanvasObjectDescriptor descriptor)
        {
            var child = new CanvasObject(userObject, descriptor, this);
            m_children.Add(child);
            return child;
        }

        public IEnumerator<ICanvasObject> GetEnumerator() => m_children.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        private class CanvasObject : ICanvasObject
        {
            public CanvasObject(object userObject, ICanvasObjectDescriptor descriptor, ICanvasObjectGroup group)
            {
                UserObject = userObject;
                Descriptor = descriptor;
                Group = group;
            }

            public object UserObject { get; }

            public ICanvasObjectDescriptor Descriptor { get; }

            public ICanvasObjectGroup Group { get; }

            public ICanvasObject Below(ICanvasObject reference) => this;
        }
    }
}

namespace yWorks.Controls.Input
{
    /// <summary>
    /// The shared command objects.
    /// </summary>
    public static class Commands
    {
        private class Command : ICommand
        {
            public Command(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public override string ToString() => Name;
        }

        public static readonly ICommand SelectAll = new Command(nameof(SelectAll));
        public static readonly ICommand Close = new Command(nameof(Close));
        public static readonly ICommand Help = new Command(nameof(Help));
        public static readonly ICommand Properties = new Command(nameof(Properties));
        public static readonly ICommand Delete = new Command(nameof(Delete));
        public static readonly ICommand Print = new Command(nameof(Print));
        public static readonly ICommand New = new Command(nameof(New));
        public static readonly ICommand PrintPreview = new Command(nameof(PrintPreview));
        public static readonly ICommand Open = new Command(nameof(Open));
        public static readonly ICommand Save = new Command(nameof(Save));
        public static readonly ICommand SaveAs = new Command(nameof(SaveAs));
        public static readonly ICommand Cut = new Command(nameof(Cut));
        public static readonly ICommand Copy = new Command(nameof(Copy));
        public static readonly ICommand Paste = new Command(nameof(Paste));
        public static readonly ICommand Undo = new Command(nameof(Undo));
        public static readonly ICommand Redo = new Command(nameof(Redo));
        public static readonly ICommand SelectItem = new Command(nameof(SelectItem));
        public static readonly ICommand ToggleItemSelection = new Command(nameof(ToggleItemSelection));
        public static readonly ICommand DeselectItem = new Command(nameof(DeselectItem));
        public static readonly ICommand EditLabel = new Command(nameof(EditLabel));
        public static readonly ICommand AddLabel = new Command(nameof(AddLabel));
        public static readonly ICommand GroupSelection = new Command(nameof(GroupSelection));
        public static readonly ICommand AdjustGroupNodeSize = new Command(nameof(AdjustGroupNodeSize));
        public static readonly ICommand UngroupSelection = new Command(nameof(UngroupSelection));
        public static readonly ICommand DeselectAll = new Command(nameof(DeselectAll));
        public static readonly ICommand ExpandGroup = new Command(nameof(ExpandGroup));
        public static readonly ICommand CollapseGroup = new Command(nameof(CollapseGroup));
        public static readonly ICommand ToggleExpansionState = new Command(nameof(ToggleExpansionState));
        public static readonly ICommand EnterGroup = new Command(nameof(EnterGroup));
        public static readonly ICommand ExitGroup = new Command(nameof(ExitGroup));
        public static readonly ICommand BeginEdgeCreation = new Command(nameof(BeginEdgeCreation));
        public static readonly ICommand Duplicate = new Command(nameof(Duplicate));
        public static readonly ICommand ReverseEdge = new Command(nameof(ReverseEdge));
        public static readonly ICommand IncreaseZoom = new Command(nameof(IncreaseZoom));
        public static readonly ICommand DecreaseZoom = new Command(nameof(DecreaseZoom));
        public static readonly ICommand Zoom = new Command(nameof(Zoom));
    }

    [Flags]
    public enum GraphItemTypes
    {
        None = 0,
        Node = 1,
        Edge = 2,
        Bend = 4,
        Port = 8,
        NodeLabel = 16,
        EdgeLabel = 32,
        PortLabel = 64,
        Label = NodeLabel | EdgeLabel | PortLabel,
        All = Node | Edge | Bend | Port | Label
    }

    /// <summary>
    /// Runs several input modes side by side.
    /// </summary>
    public class MultiplexingInputMode : IInputMode
    {
        private readonly List<IInputMode> m_modes = new List<IInputMode>();

        public IEnumerable<IInputMode> Modes => m_modes;

        public void Add(IInputMode mode)
        {
            m_modes.Add(mode);
        }
    }

    /// <summary>
    /// The editing input mode of a graph control.
    /// </summary>
    public class GraphEditorInputMode : MultiplexingInputMode
    {
        public bool AllowAddLabel { get; set; } = true;
        public bool AllowCreateBend { get; set; } = true;
        public bool AllowCreateNode { get; set; } = true;
        public bool AllowEditLabel { get; set; } = true;
        public bool AllowPaste { get; set; } = true;
        public bool AllowUndoOperations { get; set; } = true;
        public bool HideLabelDuringEditing { get; set; }
        public GraphItemTypes SelectableItems { get; set; } = GraphItemTypes.All;
        public GraphItemTypes ShowHandleItems { get; set; } = GraphItemTypes.All;
        public GraphItemTypes ContextMenuItems { get; set; } = GraphItemTypes.All;
        public GraphItemTypes[] ClickHitTestOrder { get; set; } = { GraphItemTypes.All };
        public ConcurrentInputMode CreateBendInputMode { get; } = new ConcurrentInputMode();
        public ConcurrentInputMode CreateEdgeInputMode { get; } = new ConcurrentInputMode();
        public MoveInputMode MoveInputMode { get; } = new MoveInputMode();
        public MoveViewportInputMode MoveViewportInputMode { get; } = new MoveViewportInputMode();
        public ItemHoverInputMode ItemHoverInputMode { get; set; }
        public MouseHoverInputMode MouseHoverInputMode { get; set; }

        public event EventHandler<ClickEventArgs> CanvasClicked;
        public event EventHandler<ItemClickedEventArgs<IModelItem>> ItemClicked;
        public event EventHandler<PopulateItemContextMenuEventArgs<IModelItem>> PopulateItemContextMenu;
        public event EventHandler<InputModeEventArgs> MultiSelectionFinished;

        /// <summary>
        /// A click on the control: the first item hit (in the click test order) is selected where selectable and told to
        /// the handlers; a right click on an item opens its context menu handlers; a click on no item is a canvas click.
        /// </summary>
        internal void OnClick(GraphControl control, PointD location, MouseButtons buttons, int clicks)
        {
            IInputModeContext context = Contexts.CreateInputModeContext(control, this, control.InputModeContext);
            IModelItem item = FindItems(context, location, ClickHitTestOrder, null).FirstOrDefault();
            Keys modifiers = Control.ModifierKeys;
            if (item == null)
            {
                if (buttons == MouseButtons.Left)
                {
                    control.Selection.Clear();
                    CanvasClicked?.Invoke(control, new ClickEventArgs(context, location, modifiers, buttons, clicks));
                }
                return;
            }
            if (buttons == MouseButtons.Right)
            {
                if ((ContextMenuItems & TypeOf(item)) != 0)
                    PopulateItemContextMenu?.Invoke(control, new PopulateItemContextMenuEventArgs<IModelItem>(context, item, location));
                return;
            }
            if ((SelectableItems & TypeOf(item)) != 0)
            {
                if ((modifiers & Keys.Control) == 0)
                    control.Selection.Clear();
                control.Selection.SetSelected(item, true);
                control.CurrentItem = item;
            }
            ItemClicked?.Invoke(control, new ItemClickedEventArgs<IModelItem>(context, item, location, modifiers, buttons, clicks));
        }

        internal void OnMove(GraphControl control, PointD location)
        {
            if (ItemHoverInputMode == null)
                return;
            IInputModeContext context = Contexts.CreateInputModeContext(control, this, control.InputModeContext);
            ItemHoverInputMode.SetHoverItem(FindItems(context, location, new[] { ItemHoverInputMode.HoverItems }, null).FirstOrDefault());
        }

        private static GraphItemTypes TypeOf(IModelItem item) =>
            item is INode ? GraphItemTypes.Node : item is IEdge ? GraphItemTypes.Edge : item is ILabel label
                ? (label.Owner is INode ? GraphItemTypes.NodeLabel : GraphItemTypes.EdgeLabel) : GraphItemTypes.None;

        /// <summary>
        /// The items of the context's graph at the location, in the order of the tests (nodes from the topmost), that the
        /// filter accepts.
        /// </summary>
        public IEnumerable<IModelItem> FindItems(IInputModeContext context, PointD location, GraphItemTypes[] tests, Predicate<IModelItem> filter)
        {
            IGraph graph = (context?.CanvasControl as GraphControl)?.Graph;
            if (graph == null)
                yield break;
            double radius = context.HitTestRadius / Math.Max(context.Zoom, 0.0001);
            var found = new HashSet<IModelItem>();
            foreach (GraphItemTypes test in tests)
            {
                if ((test & GraphItemTypes.Node) != 0)
                    foreach (INode node in graph.Nodes.Reverse())
                    {
                        RectD bounds = node.Layout.ToRectD();
                        if (new RectD(bounds.X - radius, bounds.Y - radius, bounds.Width + 2 * radius, bounds.Height + 2 * radius).Contains(location)
                            && (filter == null || filter(node)) && found.Add(node))
                            yield return node;
                    }
                if ((test & GraphItemTypes.Label) != 0)
                    foreach (ILabel label in graph.Labels)
                        if (label.GetLayout().GetBounds().Contains(location) && (filter == null || filter(label)) && found.Add(label))
                            yield return label;
            }
        }
    }
}

namespace yWorks.Controls.Input
{
    public class InputModeEventArgs : EventArgs
    {
        public InputModeEventArgs(IInputModeContext context)
        {
            Context = context;
        }

        public IInputModeContext Context { get; }
    }

    public class ClickEventArgs : InputModeEventArgs
    {
        public ClickEventArgs(IInputModeContext context, PointD location, System.Windows.Forms.Keys modifiers, System.Windows.Forms.MouseButtons mouseButtons, int clickCount)
            : base(context)
        {
            Location = location;
            Modifiers = modifiers;
            MouseButtons = mouseButtons;
            ClickCount = clickCount;
        }

        public PointD Location { get; }

        public System.Windows.Forms.Keys Modifiers { get; }

        public System.Windows.Forms.MouseButtons MouseButtons { get; }

        public int ClickCount { get; }

        public bool Handled { get; set; }
    }

    public class ItemClickedEventArgs<T> : ClickEventArgs
    {
        public ItemClickedEventArgs(IInputModeContext context, T item, PointD location, System.Windows.Forms.Keys modifiers, System.Windows.Forms.MouseButtons mouseButtons, int clickCount)
            : base(context, location, modifiers, mouseButtons, clickCount)
        {
            Item = item;
        }

        public T Item { get; }
    }

    public class PopulateItemContextMenuEventArgs<T> : InputModeEventArgs
    {
        public PopulateItemContextMenuEventArgs(IInputModeContext context, T item, PointD queryLocation)
            : base(context)
        {
            Item = item;
            QueryLocation = queryLocation;
        }

        public T Item { get; }

        public PointD QueryLocation { get; }

        public bool Handled { get; set; }
    }

    public class ToolTipQueryEventArgs : InputModeEventArgs
    {
        public ToolTipQueryEventArgs(IInputModeContext context, PointD queryLocation)
            : base(context)
        {
            QueryLocation = queryLocation;
        }

        public PointD QueryLocation { get; }

        public string ToolTip { get; set; }

        public bool Handled { get; set; }
    }

    public class HoveredItemChangedEventArgs : EventArgs
    {
        public HoveredItemChangedEventArgs(IModelItem item, IModelItem oldItem)
        {
            Item = item;
            OldItem = oldItem;
        }

        public IModelItem Item { get; }

        public IModelItem OldItem { get; }
    }

    /// <summary>
    /// Tells which item the mouse is over, among the item types it watches.
    /// </summary>
    public class ItemHoverInputMode : IInputMode
    {
        public GraphItemTypes HoverItems { get; set; } = GraphItemTypes.All;

        public IModelItem CurrentHoverItem { get; private set; }

        public event EventHandler<HoveredItemChangedEventArgs> HoveredItemChanged;

        internal void SetHoverItem(IModelItem item)
        {
            if (ReferenceEquals(item, CurrentHoverItem))
                return;
            IModelItem old = CurrentHoverItem;
            CurrentHoverItem = item;
            HoveredItemChanged?.Invoke(this, new HoveredItemChangedEventArgs(item, old));
        }
    }

    /// <summary>
    /// Shows a tool tip where the mouse rests, with the text the query handler gives.
    /// </summary>
    public class MouseHoverInputMode : IInputMode
    {
        public MouseHoverInputMode(System.Windows.Forms.ToolTip toolTip, EventHandler<ToolTipQueryEventArgs> queryToolTip)
        {
            ToolTip = toolTip;
            if (queryToolTip != null)
                QueryToolTip += queryToolTip;
        }

        public System.Windows.Forms.ToolTip ToolTip { get; }

        public event EventHandler<ToolTipQueryEventArgs> QueryToolTip;

        internal void Show(GraphControl control, PointD location, System.Drawing.Point screenLocation)
        {
            var args = new ToolTipQueryEventArgs(Contexts.CreateInputModeContext(control, this, null), location);
            QueryToolTip?.Invoke(this, args);
            if (string.IsNullOrEmpty(args.ToolTip))
                ToolTip.Hide(control);
            else
                ToolTip.Show(args.ToolTip, control, control.PointToClient(screenLocation).X + 12, control.PointToClient(screenLocation).Y + 12);
        }
    }

    public class MoveInputMode : IInputMode
    {
        public bool Enabled { get; set; } = true;

        public event EventHandler<InputModeEventArgs> DragFinished;
    }

    public class ConcurrentInputMode : IInputMode
    {
        public bool Enabled { get; set; } = true;
    }

    public class MoveViewportInputMode : ConcurrentInputMode
    {
        public IEventRecognizer PressedRecognizer { get; set; }

        public IEventRecognizer ReleasedRecognizer { get; set; }
    }

    public interface IEventRecognizer
    {
    }

    public static class MouseEventRecognizers
    {
        private class Recognizer : IEventRecognizer
        {
        }

        public static readonly IEventRecognizer LeftPressed = new Recognizer();
        public static readonly IEventRecognizer LeftReleased = new Recognizer();
        public static readonly IEventRecognizer RightPressed = new Recognizer();
        public static readonly IEventRecognizer RightReleased = new Recognizer();
    }

    /// <summary>
    /// The viewing input mode: clicks select nothing and change nothing.
    /// </summary>
    public class GraphViewerInputMode : MultiplexingInputMode
    {
    }
}
