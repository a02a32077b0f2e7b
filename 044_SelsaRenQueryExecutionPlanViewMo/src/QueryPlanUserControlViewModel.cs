/*
 * Holds the state behind one execution plan diagram: scroll offsets, viewport and content sizes,
 * and the ExecutionPlanViewModel built from a statement and options. It also edits the graph,
 * creating and deleting nodes and connections. Dragging a connection's loose end calls
 * ConnectionDragging on each move, then ConnectionDragCompleted on drop. The drop keeps, completes
 * or removes the new connection, and uses FindConnection to replace an existing link between the
 * same connectors.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using System;
using System.Linq;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryPlanUserControlViewModel : AbstractModelBase
    {
        #region Private fields

        /// <summary>
        /// Offsets and viewport sizes start at zero and the content at 1500 by 1500, until the view
        /// sets them.
        /// </summary>
        private double contentOffsetX = 0;
        private double contentOffsetY = 0;
        private double contentViewportHeight = 0;
        private double contentViewportWidth = 0;
        private ExecutionPlanViewModel executionPlan;
        private double contentHeight = 1500;
        private double contentWidth = 1500;
        private StatmentViewModel statementVeiewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Only statementVeiewModel is stored; statment and options are used just to build
        /// ExecutionPlan through ExecutionPlanViewModelManager.
        /// </summary>
        public QueryPlanUserControlViewModel(StatmentViewModel statementVeiewModel, BaseStatementViewModel statment, ExecutionPlanOptions options)
        {
            this.statementVeiewModel = statementVeiewModel;
            ExecutionPlan = ExecutionPlanViewModelManager.CreateExecutionPlanViewModel(statment, options);
            NeedLayoutUpdate = true;
        }

        #endregion


        #region Public properties and methods


        /// <summary>
        /// This and the other size and offset setters compare exact double values and raise
        /// PropertyChanged only on a real change.
        /// </summary>
        public double ContentHeight
        {
            get { return contentHeight; }
            set
            {
                if (contentHeight == value)
                {
                    return;
                }
                contentHeight = value;
                base.RaisePropertyChanged(() => ContentHeight);
            }
        }


        public double ContentOffsetX
        {
            get { return contentOffsetX; }
            set
            {
                if (contentOffsetX == value)
                {
                    return;
                }
                contentOffsetX = value;
                base.RaisePropertyChanged(() => ContentOffsetX);
            }
        }


        public double ContentOffsetY
        {
            get { return contentOffsetY; }
            set
            {
                if (contentOffsetY == value)
                {
                    return;
                }
                contentOffsetY = value;
                base.RaisePropertyChanged(() => ContentOffsetY);
            }
        }


        public double ContentViewportHeight
        {
            get { return contentViewportHeight; }
            set
            {
                if (contentViewportHeight == value)
                {
                    return;
                }
                contentViewportHeight = value;
                base.RaisePropertyChanged(() => ContentViewportHeight);
            }
        }


        public double ContentViewportWidth
        {
            get { return contentViewportWidth; }
            set
            {
                if (contentViewportWidth == value)
                {
                    return;
                }
                contentViewportWidth = value;
                base.RaisePropertyChanged(() => ContentViewportWidth);
            }
        }

        public double ContentWidth
        {
            get { return contentWidth; }
            set
            {
                if (contentWidth == value)
                {
                    return;
                }
                contentWidth = value;
                base.RaisePropertyChanged(() => ContentWidth);
            }
        }


        /// <summary>
        /// Unlike the size setters, this raises PropertyChanged even when the same plan is
        /// assigned.
        /// </summary>
        public ExecutionPlanViewModel ExecutionPlan
        {
            get { return executionPlan; }
            set
            {
                executionPlan = value;
                base.RaisePropertyChanged(() => ExecutionPlan);
            }
        }

        /// <summary>
        /// Set to true in the constructor; nothing in this class reads or clears it.
        /// </summary>
        public bool NeedLayoutUpdate { get; set; }


        public StatmentViewModel StatementVeiewModel
        {
            get { return statementVeiewModel; }
            set
            {
                statementVeiewModel = value;
                base.RaisePropertyChanged(() => StatementVeiewModel);
            }
        }



        /// <summary>
        /// Three outcomes. A drop on empty space discards the connection. A drop on a connector of
        /// another node and another type completes it. Any other drop, such as on the same node or
        /// the same connector type, discards it.
        /// </summary>
        public void ConnectionDragCompleted(IConnectionViewModel newConnection, ConnectorViewModel connectorDraggedOut, ConnectorViewModel connectorDraggedOver)
        {
            // 
            // If connector is dragged out from node and dropped over empty area
            // do not create new connection.
            //
            if (connectorDraggedOver == null)
            {
                ExecutionPlan.Connections.Remove(newConnection);
                return;
            }

            //
            // Only allow connections between different nodes and between connectors of different types.
            // Allow only one link from Node to Node
            //
            if (connectorDraggedOut.ParentNode != connectorDraggedOver.ParentNode &&
                connectorDraggedOut.Type != connectorDraggedOver.Type)
            {

                // Is any link exist between the two nodes
                var existingConnection = FindConnection(connectorDraggedOut, connectorDraggedOver);
                // Any link already joining this output and input is removed first, so at most one
                // link joins a given connector pair.
                if (existingConnection != null)
                {
                    ExecutionPlan.Connections.Remove(existingConnection);
                }

                // Whichever end is still unset is the end being dragged, and it is attached to the
                // connector under the drop.
                if (newConnection.DestConnector == null)
                {
                    newConnection.DestConnector = connectorDraggedOver;
                }
                else
                {
                    newConnection.SourceConnector = connectorDraggedOver;
                }
                return;
            }

            // Reached for a drop on the same node or on a connector of the same type.
            ExecutionPlan.Connections.Remove(newConnection);
        }


        /// <summary>
        /// Uses the same null test as ConnectionDragCompleted: the unset end follows the pointer,
        /// while the other end stays attached.
        /// </summary>
        public void ConnectionDragging(Point curDragPoint, EexPlanConnectionViewModel connection)
        {
            //
            // Update end point of connection while connecting.
            //
            if (connection.DestConnector == null)
            {
                connection.DestConnectorHotspot = curDragPoint;
            }
            else
            {
                connection.SourceConnectorHotspot = curDragPoint;
            }
        }


        /// <summary>
        /// Each new node gets one input and one output connector, both with index 0. With
        /// centerNode, nodeLocation becomes the node's center once its size is known: at (200,100)
        /// with size 80x40 it ends up at (160,80).
        /// </summary>
        public NodeViewModel CreateNode(String name, Point nodeLocation, bool centerNode)
        {
            // 
            // Create node.
            // 
            var node = new NodeViewModel(name);
            node.X = nodeLocation.X;
            node.Y = nodeLocation.Y;

            //
            // Create node input connectors.
            //
            node.InputConnectors.Add(new ConnectorViewModel("In1", 0));

            //
            // Create node output connectors.
            //
            node.OutputConnectors.Add(new ConnectorViewModel("Out1", 0));

            //
            // Add node to the View-Model.
            //
            if (centerNode)
            {
                // Declared as null first so the lambda can refer to itself and unsubscribe, so the
                // shift happens only on the first size change.
                EventHandler<EventArgs> sizeChangedEventHandler = null;
                sizeChangedEventHandler = (sender, e) =>
                {
                    node.X -= node.Size.Width / 2;
                    node.Y -= node.Size.Height / 2;
                    node.SizeChanged -= sizeChangedEventHandler;
                };

                node.SizeChanged += sizeChangedEventHandler;
            }

            // Added after the handler is attached, so the first size change, once the node is
            // shown, is caught.
            ExecutionPlan.Nodes.Add(node);

            return node;
        }


        public void DeleteConnection(EexPlanConnectionViewModel connection)
        {
            ExecutionPlan.Connections.Remove(connection);
        }


        public void DeleteNode(NodeViewModel node)
        {
            // Attached connections go first, so no connection is left pointing at a removed node.
            ExecutionPlan.Connections.RemoveRange(node.AttachedConnections);
            ExecutionPlan.Nodes.Remove(node);
        }


        public void DeleteSelectedNodes()
        {
            // Copied to an array because DeleteNode changes Nodes during the loop.
            NodeViewModel[] nodes = ExecutionPlan.Nodes.ToArray();
            foreach (NodeViewModel node in nodes)
            {
                if (node.IsSelected == true)
                {
                    DeleteNode(node);
                }
            }
        }



        /// <summary>
        /// Orders the pair by type: if connector1 is an Output it is the output, otherwise
        /// connector2 is treated as the output. Only the output's attached connections are
        /// searched, for one whose DestConnector is the other connector. Returns null when none
        /// matches.
        /// </summary>
        public IConnectionViewModel FindConnection(ConnectorViewModel connector1,
            ConnectorViewModel connector2)
        {
            ConnectorViewModel outputConntor = connector1.Type == ConnectorType.Output ? connector1 : connector2;
            ConnectorViewModel inputConntor = connector1.Type == ConnectorType.Output ? connector2 : connector1;

            foreach (IConnectionViewModel connection in outputConntor.AttachedConnections)
            {
                // Check, whether connection connects those two.
                if (connection.DestConnector == inputConntor)
                {
                    return connection;
                }
            }

            return null;
        }

        #endregion
    }
}
