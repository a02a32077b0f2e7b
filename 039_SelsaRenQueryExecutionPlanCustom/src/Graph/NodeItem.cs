/*
 * Implements a WPF list box item that stands for one node in a graph canvas, keeping its position,
 * size, drag offsets and stacking order as dependency properties that bind two-way by default. The
 * mouse handlers work as a small state machine. A left press records the point and may select the
 * node; movement past a threshold raises a cancellable drag-start event and captures the mouse;
 * later moves raise dragging events carrying deltas; release raises drag-completed or finishes the
 * selection. Selection goes through the parent GraphControl, or through a PlanComparisonViewModel
 * found among that control's ancestors. When its view model raises MoveView, the node scrolls a
 * named ScrollViewer to bring itself into view.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SelsaRen.QueryExecutionPlan.CustomControls.Graph
{

    public class NodeItem : ListBoxItem
    {
        #region Constants
        /// <summary>
        /// Set to 5.0 in the static constructor and measured in the parent's coordinates, so small
        /// jitter during a click does not start a drag.
        /// </summary>
        private static readonly double DragThreshold;
        #endregion

        #region Class properties

        /// <summary>
        /// X, Y, W and H default to 0 and bind two-way by default, so a binding writes values set
        /// here back to its source without declaring Mode.
        /// </summary>
        public static readonly DependencyProperty XProperty;

        public double X
        {
            get => (double)GetValue(XProperty);

            set => SetValue(XProperty, value);
        }

        public static readonly DependencyProperty YProperty;
        public double Y
        {
            get => (double)GetValue(YProperty);
            set => SetValue(YProperty, value);
        }

        public static readonly DependencyProperty WProperty;
        public double W
        {
            get => (double)GetValue(WProperty);
            set => SetValue(WProperty, value);
        }

        public static readonly DependencyProperty HProperty;
        public double H
        {
            get => (double)GetValue(HProperty);
            set => SetValue(HProperty, value);
        }

        public static readonly DependencyProperty DragXProperty;
        public double DragX
        {
            get => (double)GetValue(DragXProperty);
            set => SetValue(DragXProperty, value);
        }

        public static readonly DependencyProperty DragYProperty;
        public double DragY
        {
            get => (double)GetValue(DragYProperty);
            set => SetValue(DragYProperty, value);
        }

        /// <summary>
        /// Written by BringToFront as one above the highest value the parent reports.
        /// </summary>
        public static readonly DependencyProperty ZIndexProperty;
        public int ZIndex
        {
            get => (int)GetValue(ZIndexProperty);
            set => SetValue(ZIndexProperty, value);
        }

        internal static readonly DependencyProperty ParentExecutionPlanViewProperty;
        /// <summary>
        /// These three events bubble, so an ancestor such as the graph control can handle drags of
        /// any node in one place.
        /// </summary>
        internal static readonly RoutedEvent NodeDragStartedEvent;
        internal static readonly RoutedEvent NodeDraggingEvent;
        internal static readonly RoutedEvent NodeDragCompletedEvent;
        /// <summary>
        /// Kept relative to ParentExecutionPlanView rather than this item, because the item itself
        /// moves while it is dragged.
        /// </summary>
        private Point lastMousePoint;
        private bool isLeftMouseDown;
        /// <summary>
        /// Set on a Ctrl+left press; it defers the selection change to mouse up, where it becomes a
        /// toggle.
        /// </summary>
        private bool isLeftMouseAndControlDown;
        /// <summary>
        /// Becomes true only once the threshold is passed and the start event was not cancelled.
        /// </summary>
        private bool isDragging;

        public GraphControl ParentExecutionPlanView
        {
            get => (GraphControl)GetValue(ParentExecutionPlanViewProperty);

            set => SetValue(ParentExecutionPlanViewProperty, value);
        }

        #endregion

        #region Class events and constructors
        static NodeItem()
        {
            XProperty = DependencyProperty.Register("X", typeof(double), typeof(NodeItem), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            YProperty = DependencyProperty.Register("Y", typeof(double), typeof(NodeItem), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            WProperty = DependencyProperty.Register("W", typeof(double), typeof(NodeItem), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            HProperty = DependencyProperty.Register("H", typeof(double), typeof(NodeItem), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            DragXProperty = DependencyProperty.Register("DragX", typeof(double), typeof(NodeItem), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            DragYProperty = DependencyProperty.Register("DragY", typeof(double), typeof(NodeItem), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            ZIndexProperty = DependencyProperty.Register("ZIndex", typeof(int), typeof(NodeItem), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // The change callback brings the node to front as soon as a parent is assigned, since
            // BringToFront does nothing while the parent is null.
            ParentExecutionPlanViewProperty = DependencyProperty.Register("ParentExecutionPlanView", typeof(GraphControl), typeof(NodeItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(ParentExecutionPlanView_PropertyChanged)));

            NodeDragStartedEvent = EventManager.RegisterRoutedEvent("NodeDragStarted", RoutingStrategy.Bubble, typeof(DataModel.EventArgs.NodeDragStartedEventHandler), typeof(NodeItem));
            NodeDraggingEvent = EventManager.RegisterRoutedEvent("NodeDragging", RoutingStrategy.Bubble, typeof(DataModel.EventArgs.NodeDraggingEventHandler), typeof(NodeItem));
            NodeDragCompletedEvent = EventManager.RegisterRoutedEvent("NodeDragCompleted", RoutingStrategy.Bubble, typeof(DataModel.EventArgs.NodeDragCompletedEventHandler), typeof(NodeItem));

            DragThreshold = 5.0;

            // Makes the theme look up a style keyed to NodeItem instead of the ListBoxItem style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NodeItem), new FrameworkPropertyMetadata(typeof(NodeItem)));
        }

        public NodeItem()
        {
            // Keyboard focus is handed to the parent in OnMouseDown instead of staying on the
            // item.
            Focusable = false;

            // The MoveView handler follows the DataContext; a null or other value is ignored.
            DataContextChanged += (sender, args) =>
            {
                if (args.OldValue is ExecutionPlanModel.NodeViewModel oldNode) { oldNode.MoveView -= OnMoveView; }
                if (args.NewValue is ExecutionPlanModel.NodeViewModel newNode) { newNode.MoveView += OnMoveView; }
            };
        } 
        #endregion

        #region Class methods

        /// <summary>
        /// Worked example: if FindMaxZIndex returns 7, ZIndex becomes 8 and this node draws above
        /// the others.
        /// </summary>
        internal void BringToFront() {
            if(ParentExecutionPlanView == null) {
                return;
            }

            var maxZIndex = ParentExecutionPlanView.FindMaxZIndex();
            ZIndex = maxZIndex +1;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Any mouse button raises the node, before selection logic runs.
            BringToFront();

            if(ParentExecutionPlanView != null) {
                //ensure that the parent has focus, this prevents IntelliSense window from showing up
                ParentExecutionPlanView.Focus();
            }

            //Left mouse behaviour
            if (e.ChangedButton == MouseButton.Left && ParentExecutionPlanView != null)
            {
                lastMousePoint = e.GetPosition(ParentExecutionPlanView);
                isLeftMouseDown = true;

                LeftMouseDownSelectionLogic();

                // Marking the press handled stops it from bubbling to ancestors once this item has
                // taken it.
                e.Handled = true;
                return;
            }

            //Right mouse behaviour
            if (e.ChangedButton == MouseButton.Right && ParentExecutionPlanView != null)
            {
                // The right press is left unhandled, so the context menu can still process it.
                RightMouseDownSelectionLogic();
                return;
            }
        }

        internal void LeftMouseDownSelectionLogic()
        {
            // With Ctrl held, nothing is selected yet, so a Ctrl+drag keeps the current selection
            // intact.
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                isLeftMouseAndControlDown = true;
            }
            else
            {
                isLeftMouseAndControlDown = false;

                SelectNode();
            }
        }

        /// <summary>
        /// It acts only when this node is not already selected, so pressing on a member of a
        /// multi-selection keeps the group for dragging. Both this and DataContext are checked,
        /// since the selection may hold either containers or data items.
        /// </summary>
        private void SelectNode()
        {
            //Select node
            if ((ParentExecutionPlanView.SelectedNodes.Count == 0) ||
                (!ParentExecutionPlanView.SelectedNodes.Contains(this) && !ParentExecutionPlanView.SelectedNodes.Contains(DataContext)))
            {
                //unselect all connectors
                ParentExecutionPlanView.UnselectConnectors();

                //Expandable Plan Comparison logic

                var planComparison =
                    ParentExecutionPlanView.GetParents().OfType<FrameworkElement>()
                        .FirstOrDefault(p => p.DataContext is ViewModel.PlanComparisonViewModel)?.DataContext as ViewModel.PlanComparisonViewModel;

                // In a comparison view, the comparison model decides what is selected; it receives
                // null if the DataContext is not a NodeViewModel.
                if(planComparison != null)
                {
                    planComparison.SelectNode(DataContext as ExecutionPlanModel.NodeViewModel);
                }
                else
                {
                    // Clearing first makes this the only selected node.
                    ParentExecutionPlanView.SelectedNodes.Clear();
                    IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Runs only for a selected node whose DataContext is a NodeViewModel; with no matching
        /// ScrollViewer it does nothing.
        /// </summary>
        private void OnMoveView(object o, System.EventArgs e) {
            ExecutionPlanModel.NodeViewModel node = DataContext as ExecutionPlanModel.NodeViewModel;

            if(node == null) {
                return;
            }
            
            var scrollViewer = ParentExecutionPlanView.GetParents().OfType<ScrollViewer>().FirstOrDefault(p => string.Equals(p.Name, "PlanViewer", System.StringComparison.OrdinalIgnoreCase));

            if(scrollViewer != null && node.IsSelected) {
                // The 100-unit margin is used on both sides. Worked example: offset 0, viewport
                // 800, X = 750 gives 850 > 800, so the view scrolls to 650.
                if(node.X < scrollViewer.ContentHorizontalOffset || node.X + 100 > scrollViewer.ContentHorizontalOffset + scrollViewer.ViewportWidth) {
                    scrollViewer.ScrollToHorizontalOffset(node.X - 100);
                }

                if(node.Y < scrollViewer.ContentVerticalOffset || node.Y + 100 > scrollViewer.ContentVerticalOffset + scrollViewer.ViewportHeight) {
                    scrollViewer.ScrollToVerticalOffset(node.Y - 100);
                }
            }
        }

        internal void RightMouseDownSelectionLogic()
        {
            //select node on mouse down only. context menu is going to do its own thing,
            //since its control is opened dynamically 
            //control does not exists at the Right mouse down event
            SelectNode();
        }

        /// <summary>
        /// It has two phases: before a drag, it watches for the threshold; during a drag, it
        /// reports incremental movement.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (isDragging)
            {
                // Listeners receive the data item when there is one, otherwise the item itself.
                object draggedObject = this;
                if (DataContext != null)
                {
                    draggedObject = DataContext;
                }

                var position = e.GetPosition(ParentExecutionPlanView);
                var vector = position - lastMousePoint;

                // Zero moves raise no event, and lastMousePoint advances only when an event is
                // raised. Worked example: last (100,50), now (103,48), so the deltas are (3,-2).
                if (vector.X != 0 || vector.Y != 0)
                {
                    lastMousePoint = position;

                    RaiseEvent(new DataModel.EventArgs.NodeDraggingEventArgs(NodeDraggingEvent, this, new[] { draggedObject }, vector.X, vector.Y));
                }
            }
            else if (isLeftMouseDown && ParentExecutionPlanView.EnableNodeDragging)
            {
                var position = e.GetPosition(ParentExecutionPlanView);
                var length = (position - lastMousePoint).Length;

                // Worked example: a press at (10,10) and a move to (13,14) gives length 5, which
                // does not start a drag; (14,14) gives about 5.66, which does.
                if (System.Math.Abs(length) > DragThreshold)
                {
                    var startArgs = new DataModel.EventArgs.NodeDragStartedEventArgs(NodeDragStartedEvent, this, new NodeItem[] { this });

                    RaiseEvent(startArgs);

                    if (startArgs.Cancel)
                    {
                        // Clearing the flags ends this gesture, so later moves and the release do
                        // nothing until the next press.
                        isLeftMouseDown = false;
                        isLeftMouseAndControlDown = false;
                        return;
                    }

                    isDragging = true;
                    // Capture keeps move and up events arriving here even when the pointer leaves
                    // the node.
                    this.CaptureMouse();
                    e.Handled = true;
                }
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Only a release that follows a left press recorded by OnMouseDown is processed.
            if (isLeftMouseDown)
            {
                if (isDragging)
                {
                    // Unlike the dragging event, the completed event carries the NodeItem rather
                    // than its data item.
                    RaiseEvent(new DataModel.EventArgs.NodeDragCompletedEventArgs(NodeDragCompletedEvent, this, new[] { this }));

                    this.ReleaseMouseCapture();
                    isDragging = false;
                }
                else
                {
                    // A press and release without a drag counts as a click, which completes the
                    // selection.
                    LeftMouseUpSelectionLogic();
                }

                isLeftMouseDown = false;
                isLeftMouseAndControlDown = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ctrl toggles this node alone. Otherwise, unless this node is already the single
        /// selection, the selection is reset to it. Worked example: three nodes are selected and
        /// this one is plainly clicked; the press kept all three, and this release leaves only this
        /// node selected.
        /// </summary>
        internal void LeftMouseUpSelectionLogic()
        {
            if (isLeftMouseAndControlDown)
            {
                IsSelected = !IsSelected;
            }
            else
            {
                if (ParentExecutionPlanView.SelectedNodes.Count != 1
                    || (ParentExecutionPlanView.SelectedNode != this
                    && ParentExecutionPlanView.SelectedNode != DataContext))
                {
                    ParentExecutionPlanView.SelectedNodes.Clear();
                    IsSelected = true;
                }
            }

            isLeftMouseAndControlDown = false;
        }

        /// <summary>
        /// A static callback registered on ParentExecutionPlanView; o is always the NodeItem whose
        /// parent changed.
        /// </summary>
        private static void ParentExecutionPlanView_PropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((NodeItem)o).BringToFront();
        } 
        #endregion
    }
}
