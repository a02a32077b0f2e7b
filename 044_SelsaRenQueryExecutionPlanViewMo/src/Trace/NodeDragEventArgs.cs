using System.Collections;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.DataModel.EventArgs
{
    /// <summary>
    /// A drag of diagram nodes is about to start; setting <see cref="Cancel"/> stops it.
    /// </summary>
    public class NodeDragStartedEventArgs : RoutedEventArgs
    {
        public NodeDragStartedEventArgs(RoutedEvent routedEvent, object source, ICollection nodes)
            : base(routedEvent, source)
        {
            Nodes = nodes;
        }

        public ICollection Nodes { get; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Diagram nodes were dragged by an offset since the last such event.
    /// </summary>
    public class NodeDraggingEventArgs : RoutedEventArgs
    {
        public NodeDraggingEventArgs(RoutedEvent routedEvent, object source, ICollection nodes, double horizontalChange, double verticalChange)
            : base(routedEvent, source)
        {
            Nodes = nodes;
            HorizontalChange = horizontalChange;
            VerticalChange = verticalChange;
        }

        public ICollection Nodes { get; }

        public double HorizontalChange { get; }

        public double VerticalChange { get; }
    }

    /// <summary>
    /// A drag of diagram nodes ended.
    /// </summary>
    public class NodeDragCompletedEventArgs : RoutedEventArgs
    {
        public NodeDragCompletedEventArgs(RoutedEvent routedEvent, object source, ICollection nodes)
            : base(routedEvent, source)
        {
            Nodes = nodes;
        }

        public ICollection Nodes { get; }
    }

    public delegate void NodeDragStartedEventHandler(object sender, NodeDragStartedEventArgs e);

    public delegate void NodeDraggingEventHandler(object sender, NodeDraggingEventArgs e);

    public delegate void NodeDragCompletedEventHandler(object sender, NodeDragCompletedEventArgs e);
}
