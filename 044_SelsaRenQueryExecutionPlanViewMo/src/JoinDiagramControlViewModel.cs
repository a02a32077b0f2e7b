namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Join;
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
    using SelsaRen.QueryExecutionPlan.ViewModel.Layout;
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml.Serialization;

    /// <summary>
    /// Provides means to manage the JoinDiagramControl.
    /// </summary>
    public class JoinDiagramControlViewModel : AbstractModelBase
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the JoinDiagramControlViewModel class.
        /// </summary>
        /// 
        public JoinDiagramControlViewModel()
        {
            // The list constructor chains to this one, so the command exists whichever constructor
            // is used. It is created without a can-execute check, so it is always enabled.
            restoreToDefaultsCommand = new RelayCommand(RestoreToDefaults);
        }

        /// <summary>
        /// Initializes a new instance of the JoinDiagramControlViewModel class.
        /// </summary>
        /// 
        /// <param name="list">List of join conditions</param>
        public JoinDiagramControlViewModel(List<JoinCondition> list) : this()
        {
            // The caller's list is copied, so the diagram builder works on its own list. A null
            // list throws at AddRange.
            List<JoinCondition> conditions = new List<JoinCondition>();

            conditions.AddRange(list);

            SetJoinConditions(conditions);
        }

        #endregion

        #region Read/write properties

        /// <summary>
        /// The content area starts at 1500 by 1500 until a new size is assigned.
        /// </summary>
        private double contentHeight = 1500;

        /// <summary>
        /// Gets or sets the height of the content area.
        /// </summary>
        public double ContentHeight
        {
            get
            {
                return contentHeight;
            }
            set
            {
                contentHeight = value;

                OnPropertyChanged("ContentHeight");
            }
        }

        private double contentOffsetX;

        /// <summary>
        /// Gets or sets the content offset in X direction.
        /// </summary>
        public double ContentOffsetX
        {
            get
            {
                return contentOffsetX;
            }
            set
            {
                contentOffsetX = value;

                OnPropertyChanged("ContentOffsetX");
            }
        }

        private double contentOffsetY;

        /// <summary>
        /// Gets or sets the content offset in Y direction.
        /// </summary>
        public double ContentOffsetY
        {
            get
            {
                return contentOffsetY;
            }
            set
            {
                contentOffsetY = value;

                OnPropertyChanged("ContentOffsetY");
            }
        }

        private double contentScale = 1D;

        /// <summary>
        /// Gets or sets the scale factor of the complete content area.
        /// 
        /// Value range: From 0.2 (20%) - 4 (400%)
        /// </summary>
        public double ContentScale
        {
            get
            {
                return contentScale;
            }
            set
            {
                // Clamps the zoom to the range 0.2 to 4, the same span as ZoomFactors. For
                // example, 5 is stored as 4 and 0.1 as 0.2, and the notification reports the
                // clamped value rather than the one assigned.
                contentScale = Math.Min(Math.Max(0.2, value), 4);

                OnPropertyChanged("ContentScale");
            }
        }

        private double contentViewportHeight;

        /// <summary>
        /// Gets or sets the height of the content viewport.
        /// </summary>
        public double ContentViewportHeight
        {
            get
            {
                return contentViewportHeight;
            }
            set
            {
                contentViewportHeight = value;

                OnPropertyChanged("ContentViewportHeight");
            }
        }

        private double contentViewportWidth;

        /// <summary>
        /// Gets or sets the width of the content viewport.
        /// </summary>
        public double ContentViewportWidth
        {
            get
            {
                return contentViewportWidth;
            }
            set
            {
                contentViewportWidth = value;

                OnPropertyChanged("ContentViewportWidth");
            }
        }

        private double contentWidth = 1500;

        /// <summary>
        /// Gets or sets the width of the content area.
        /// </summary>
        public double ContentWidth
        {
            get
            {
                return contentWidth;
            }
            set
            {
                contentWidth = value;

                OnPropertyChanged("ContentWidth");
            }
        }

        /// <summary>
        /// The option lists are excluded from XML serialization. Only the selected scalar values
        /// are written.
        /// </summary>
        private List<double> filterFactors = new List<double> { 0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1 };

        /// <summary>
        /// Gets the possible filter factors.
        /// </summary>
        [XmlIgnore]
        public List<double> FilterFactors
        {
            get { return filterFactors; }
        }

        private double filterScale;

        /// <summary>
        /// Gets or sets the filter scale factor of the complete content area.
        /// 
        /// Value range: From 0 - 100
        /// </summary>
        public double FilterScale
        {
            get { return filterScale; }
            set
            {
                // Clamps to the range 0 to 100, so -5 is stored as 0 and 150 as 100. FilterFactors
                // offers values from 0 to 1, all of which lie inside this range.
                filterScale = Math.Min(Math.Max(0, value), 100);

                OnPropertyChanged("FilterScale");
            }
        }

        /// <summary>
        /// This name is used in the FlattenFactor change notification. It is a public, writable
        /// field, so changing it changes the property name that listeners receive.
        /// </summary>
        public string FlattenFactorProperty = "FlattenFactor";
        private double flattenFactor;

        /// <summary>
        /// Get or Set the join diagram layout flatten factor
        /// </summary>
        public double FlattenFactor
        {
            get { return flattenFactor; }
            set
            {
                // The value is not clamped, unlike ContentScale and FilterScale. FlattenFactors
                // offers 0 to 10, but any value is stored.
                flattenFactor = value;

                OnPropertyChanged(FlattenFactorProperty);
            }
        }

        private List<double> flattenFactors = new List<double> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

        /// <summary>
        /// Gets the possible flatten factors.
        /// </summary>
        [XmlIgnore]
        public List<double> FlattenFactors
        {
            get { return flattenFactors; }
        }

        private JoinDiagramViewModel joinDiagram;

        /// <summary>
        /// Gets or sets the join diagram view model.
        /// </summary>
        [XmlIgnore]
        public JoinDiagramViewModel JoinDiagram
        {
            get
            {
                return joinDiagram;
            }
            set
            {
                joinDiagram = value;

                OnPropertyChanged("JoinDiagram");
            }
        }

        private ICommand restoreToDefaultsCommand;

        /// <summary>
        /// Gets or sets the restore to defaults command.
        /// </summary>
        [XmlIgnore]
        public ICommand RestoreToDefaultsCommand
        {
            get { return restoreToDefaultsCommand; }
            // Setting the command raises no change notification, so a binding that has already
            // read it keeps the old command.
            set { restoreToDefaultsCommand = value; }
        }

        /// <summary>
        /// This name is used in the StretchFactor change notification. It is a public, writable
        /// field, so changing it changes the property name that listeners receive.
        /// </summary>
        public string StretchFactorProperty = "StretchFactor";
        private double stretchFactor;

        /// <summary>
        /// Gets or sets the join diagram layout stretch factor.
        /// </summary>
        public double StretchFactor
        {
            get { return stretchFactor; }
            set
            {
                // The value is not clamped. StretchFactors offers 0 to 10, but any value is
                // stored.
                stretchFactor = value;

                OnPropertyChanged(StretchFactorProperty);
            }
        }

        private List<double> stretchFactors = new List<double> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

        /// <summary>
        /// Gets the possible stretch factors.
        /// </summary>
        [XmlIgnore]
        public List<double> StretchFactors
        {
            get { return stretchFactors; }
        }

        /// <summary>
        /// This list spans the same 0.2 to 4 range that the ContentScale setter enforces.
        /// </summary>
        private List<double> zoomFactors = new List<double> { 0.2, 0.4, 0.6, 0.8, 1, 1.2, 1.5, 2, 3, 4 };

        /// <summary>
        /// Gets the possible zoom factors.
        /// </summary>
        [XmlIgnore]
        public List<double> ZoomFactors
        {
            get { return zoomFactors; }
        }

        #endregion

        #region Public methods (CRUD)

        /// <summary>
        /// A completed connection drag event was fired.
        /// </summary>
        /// 
        /// <param name="newConnection">New connection view model</param>
        /// <param name="connectorDraggedOut">Dragged connector</param>
        /// <param name="connectorDraggedOver">Connector where the connection was dropped</param>
        public void ConnectionDragCompleted(EexPlanConnectionViewModel newConnection, ConnectorViewModel connectorDraggedOut, ConnectorViewModel connectorDraggedOver)
        {
            // If connectorDraggedOver is null, then mouse was released over empty canvas.
            if (connectorDraggedOver == null)
            {
                // Remove connection.
                JoinDiagram.Connections.Remove(newConnection);
            }
            // Can't connect to self!
            // Can't connect output-to-output and input-to-input!
            else if (connectorDraggedOut.ParentNode == connectorDraggedOver.ParentNode ||
                connectorDraggedOut.Type == connectorDraggedOver.Type)
            {
                // Remove connection.
                JoinDiagram.Connections.Remove(newConnection);
            }
            else
            {
                // Remove duplicate connection was would have the same connectors as the new connection
                IConnectionViewModel existingConnection = FindConnection(connectorDraggedOut, connectorDraggedOver);
                // Dropping on a pair that is already connected replaces the old connection. This
                // keeps at most one connection between any output/input pair.
                if (existingConnection != null)
                {
                    JoinDiagram.Connections.Remove(existingConnection);
                }

                // A null DestConnector means the drag began at the output end. The end that was
                // dropped is the one still missing, so only that end is filled in.
                if (newConnection.DestConnector == null)
                {
                    // The connection was dragged out of the output connector and 
                    // dropped over the input connector.
                    newConnection.DestConnector = connectorDraggedOver;
                }
                else
                {
                    // The connection was dragged out of the input connector and
                    // dropped over the output connector.
                    newConnection.SourceConnector = connectorDraggedOver;
                }
            }
        }

        /// <summary>
        /// A connection drag event is currently in progress.
        /// </summary>
        /// 
        /// <param name="curDragPoint">Current mouse position</param>
        /// <param name="connection">Connection being dragged</param>
        public void ConnectionDragging(Point curDragPoint, EexPlanConnectionViewModel connection)
        {
            // The same rule as in ConnectionDragCompleted applies: the end that has no connector
            // follows the mouse.
            if (connection.DestConnector == null)
            {
                // The connection is being dragged out of the output connector. 
                // The user does not have the mouse over a valid input connector
                // so just update the position of the dest connector drag point.
                connection.DestConnectorHotspot = curDragPoint;
            }
            else
            {
                // The connection is being dragged out of the input connector. 
                // The user does not have the mouse over a valid output connector
                // so just update the position of the source connector drag point.
                connection.SourceConnectorHotspot = curDragPoint;
            }
        }

        /// <summary>
        /// Creates a join diagram node.
        /// </summary>
        /// 
        /// <param name="name">Node name</param>
        /// <param name="nodeLocation">Node location</param>
        /// <param name="centerNode">Center node at given location
        /// (the node is centered after its Size property has been determined).</param>
        /// <returns>Created node</returns>
        public NodeViewModel CreateNode(string name, Point nodeLocation, bool centerNode)
        {
            // Create the view model for a new node.
            NodeViewModel node = new NodeViewModel(name);

            // Set the node's location.
            node.X = nodeLocation.X;
            node.Y = nodeLocation.Y;

            // Add one input connector and one output connector to the node.
            node.InputConnectors.Add(new ConnectorViewModel("In1", 0D));
            node.OutputConnectors.Add(new ConnectorViewModel("Out1", 0D));

            // Optional: Center the node.
            if (centerNode)
            {
                // We need to have its rendered size available.
                EventHandler<EventArgs> sizeChangedEventHandler = null;
                // The delegate is declared as null first so the lambda can refer to itself and
                // unsubscribe. For example, a node placed at X = 200 with a rendered width of 100
                // ends up at X = 150.
                sizeChangedEventHandler = (object sender, EventArgs e) =>
                {
                    // Center the node horizontally and vertically.
                    node.X -= node.Size.Width / 2;
                    node.Y -= node.Size.Height / 2;

                    // This handler should only be executed once.
                    node.SizeChanged -= sizeChangedEventHandler;
                };

                // This subscribes before the node is added to the diagram, so the first size
                // change after rendering is not missed.
                node.SizeChanged += sizeChangedEventHandler;
            }

            // Add the new node to the view model.
            JoinDiagram.Nodes.Add(node);

            return node;
        }

        /// <summary>
        /// Deletes a join diagram connection.
        /// </summary>
        /// 
        /// <param name="connection">Connection to delete</param>
        public void DeleteConnection(EexPlanConnectionViewModel connection)
        {
            JoinDiagram.Connections.Remove(connection);
        }

        /// <summary>
        /// Deletes a join diagram node.
        /// </summary>
        /// 
        /// <param name="node">Node to delete</param>
        public void DeleteNode(NodeViewModel node)
        {
            // Attached connections are removed before the node, so no connection is left pointing
            // at a node that is gone.
            JoinDiagram.Connections.RemoveRange(node.AttachedConnections);
            JoinDiagram.Nodes.Remove(node);
        }

        /// <summary>
        /// Deletes all selected nodes.
        /// </summary>
        public void DeleteSelectedNodes()
        {
            // We use ToArray here, because it allows us to delete nodes from
            // the collection while we iterate over it.
            foreach (NodeViewModel node in JoinDiagram.Nodes.ToArray())
            {
                // Only selected nodes are deleted, and each one takes its attached connections
                // with it.
                if (node.IsSelected)
                {
                    DeleteNode(node);
                }
            }
        }

        /// <summary>
        /// Finds connection between given connectors.
        /// </summary>
        /// 
        /// <param name="connector1">Connector 1</param>
        /// <param name="connector2">Connector 2</param>
        /// <returns>Reference to existing connection or null if didn't found connection</returns>
        public IConnectionViewModel FindConnection(ConnectorViewModel connector1, ConnectorViewModel connector2)
        {
            // Whichever connector is of type Output is treated as the source. If neither is
            // Output, connector2 is taken as the output and connector1 as the input.
            ConnectorViewModel outputConnector = connector1.Type == ConnectorType.Output ? connector1 : connector2;
            ConnectorViewModel inputConnector = connector1.Type == ConnectorType.Output ? connector2 : connector1;

            // Only the output connector's attached connections are searched, matching on
            // DestConnector. The first match is returned.
            foreach (IConnectionViewModel connection in outputConnector.AttachedConnections)
            {
                if (connection.DestConnector == inputConnector)
                {
                    return connection;
                }
            }

            // Null means the two connectors have no connection between them.
            return null;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Restores diagram designer to default state: default zoom and no flatten, stretch or filter factor
        /// </summary>
        private void RestoreToDefaults()
        {
            // Restore content zoom scale
            contentScale = 1;

            // Remove flatten factor
            flattenFactor = 0;

            // Remove stretch factor
            stretchFactor = 0;

            // Reset filter factor
            filterScale = 0;

            // The backing fields are written directly, so no setter raised a notification. All
            // four are raised here, after every field has been reset, so listeners never see a
            // partly restored state.
            OnPropertyChanged("ContentScale");
            OnPropertyChanged("StretchFactor");
            // These literals must stay equal to FlattenFactorProperty and StretchFactorProperty,
            // which the setters use for the same notifications.
            OnPropertyChanged("FlattenFactor");
            OnPropertyChanged("FilterScale");
        }

        /// <summary>
        /// Creates the join diagram from the given join conditions and lays out its nodes
        /// </summary>
        /// 
        /// <param name="conditions">List of join conditions</param>
        private void SetJoinConditions(List<JoinCondition> conditions)
        {
            //// model diagram creation
            JoinDiagram = JoinDiagramViewModelManager.CreateJoinDiagramViewModel(conditions);

            //// layout creation
            JoinDiagramLayoutProvider joinDiagramLayoutProvider = new JoinDiagramLayoutProvider(JoinDiagram);

            //// layout of the join diagram
            joinDiagramLayoutProvider.LayoutNodes();
        }
        #endregion
    }
}
