using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.QueryExecutionPlan.CustomControls.Graph
{
    /// <summary>
    /// The canvas a plan or deadlock diagram is drawn on: a list of <see cref="NodeItem"/>s (the
    /// nodes) with the arrows between them, where nodes and one arrow at a time can be selected.
    /// </summary>
    public class GraphControl : ListBox
    {
        public static readonly DependencyProperty EnableNodeDraggingProperty =
            DependencyProperty.Register("EnableNodeDragging", typeof(bool), typeof(GraphControl), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty SelectedConnectorProperty =
            DependencyProperty.Register("SelectedConnector", typeof(CurvedArrow), typeof(GraphControl), new FrameworkPropertyMetadata(null));

        public GraphControl()
        {
            SelectionMode = SelectionMode.Extended;
        }

        public bool EnableNodeDragging
        {
            get => (bool)GetValue(EnableNodeDraggingProperty);
            set => SetValue(EnableNodeDraggingProperty, value);
        }

        /// <summary>
        /// The arrow selected last; null when none is.
        /// </summary>
        public CurvedArrow SelectedConnector
        {
            get => (CurvedArrow)GetValue(SelectedConnectorProperty);
            private set => SetValue(SelectedConnectorProperty, value);
        }

        /// <summary>
        /// Set by an arrow that handled a mouse press, so that the canvas does not clear the
        /// selection it just made.
        /// </summary>
        public bool MouseHandledByCurvedArrow { get; set; }

        public IList SelectedNodes => SelectedItems;

        public object SelectedNode => SelectedItem;

        public void SelectConnector(CurvedArrow arrow)
        {
            SelectedConnector = arrow;
            if (arrow != null)
            {
                arrow.StrokeThickness = arrow.StrokeThickness + 1;
            }
        }

        public void UnselectConnectors()
        {
            if (SelectedConnector != null)
            {
                SelectedConnector.StrokeThickness = System.Math.Max(1, SelectedConnector.StrokeThickness - 1);
            }
            SelectedConnector = null;
        }

        /// <summary>
        /// The highest z-index of the node containers, so that a node can be brought above them.
        /// </summary>
        public int FindMaxZIndex()
        {
            return Items.Cast<object>()
                .Select(i => ItemContainerGenerator.ContainerFromItem(i) as NodeItem)
                .Where(n => n != null)
                .Select(n => n.ZIndex)
                .DefaultIfEmpty(0)
                .Max();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new NodeItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is NodeItem;
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (!MouseHandledByCurvedArrow)
            {
                SelectedNodes.Clear();
                UnselectConnectors();
            }
            MouseHandledByCurvedArrow = false;
        }
    }
}
