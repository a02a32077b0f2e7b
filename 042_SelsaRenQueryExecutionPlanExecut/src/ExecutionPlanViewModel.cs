using System;
using System.Linq;
using System.Windows;
using SelsaRen.QueryExecutionPlan.Deadlocks;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// Diagram of one statement's plan: a node for the statement and for each operator, and an
    /// arrow from each operator to the item it feeds.
    /// </summary>
    public class ExecutionPlanViewModel
    {
        public ExecutionPlanViewModel()
        {
            Nodes = new ImpObservableCollection<NodeViewModel>();
            Connections = new ImpObservableCollection<IConnectionViewModel>();
        }

        public ImpObservableCollection<NodeViewModel> Nodes { get; private set; }

        public ImpObservableCollection<IConnectionViewModel> Connections { get; private set; }

        /// <summary>
        /// Sets each arrow's thickness from the rows that flow along it (actual rows where the plan
        /// has them, else estimated), on a log scale against the largest flow of the plan.
        /// </summary>
        public void UpdateThicknessSources()
        {
            var connections = Connections.OfType<EexPlanConnectionViewModel>().ToList();
            double maxRows = connections.Select(c => c.Rows).DefaultIfEmpty(0).Max();
            foreach (EexPlanConnectionViewModel connection in connections)
            {
                connection.Thickness = maxRows <= 0
                    ? EexPlanConnectionViewModel.MinThickness
                    : EexPlanConnectionViewModel.MinThickness + (EexPlanConnectionViewModel.MaxThickness - EexPlanConnectionViewModel.MinThickness) * Math.Log(1 + connection.Rows) / Math.Log(1 + maxRows);
            }
        }
    }

    /// <summary>
    /// Arrow of a plan diagram from an operator to the item it feeds.
    /// </summary>
    public class EexPlanConnectionViewModel : AbstractModelBase, IConnectionViewModel
    {
        public const double MinThickness = 1;
        public const double MaxThickness = 10;

        private ConnectorViewModel sourceConnector;
        private ConnectorViewModel destConnector;
        private double thickness = MinThickness;
        private Point sourceConnectorHotspot;
        private Point destConnectorHotspot;

        /// <summary>
        /// The operator whose rows the arrow carries.
        /// </summary>
        public ICollabsable Connection { get; set; }

        public ICollabsable SourceBaseStmt => SourceConnector?.ParentNode?.BaseStmt;

        public ICollabsable DestBaseStmt => DestConnector?.ParentNode?.BaseStmt;

        public double RotationDegree { get; set; }

        /// <summary>
        /// Rows along the arrow: the operator's actual rows, else its estimated rows.
        /// </summary>
        public double Rows
        {
            get
            {
                var relOp = (Connection as RelOpViewModel)?.RelOp;
                if (relOp == null)
                {
                    return 0;
                }
                return relOp.ActualRows.HasValue ? relOp.ActualRows.Value : relOp.EstimateRows;
            }
        }

        /// <summary>
        /// A straight arrow between where its two ends are drawn.
        /// </summary>
        public System.Collections.Generic.IList<Point> Points => new[] { SourceConnectorHotspot, DestConnectorHotspot };

        public double Thickness
        {
            get { return thickness; }
            set
            {
                thickness = value;
                OnPropertyChanged("Thickness");
            }
        }

        /// <summary>
        /// Setting an end moves this connection from the old connector to the new one.
        /// </summary>
        public ConnectorViewModel SourceConnector
        {
            get { return sourceConnector; }
            set
            {
                sourceConnector?.AttachedConnections.Remove(this);
                sourceConnector = value;
                sourceConnector?.AttachedConnections.Add(this);
                OnPropertyChanged("SourceConnector");
            }
        }

        public ConnectorViewModel DestConnector
        {
            get { return destConnector; }
            set
            {
                destConnector?.AttachedConnections.Remove(this);
                destConnector = value;
                destConnector?.AttachedConnections.Add(this);
                OnPropertyChanged("DestConnector");
            }
        }

        /// <summary>
        /// Where the source end is drawn: its connector's hotspot, or the point it is dragged to.
        /// </summary>
        public Point SourceConnectorHotspot
        {
            get { return SourceConnector?.Hotspot ?? sourceConnectorHotspot; }
            set
            {
                sourceConnectorHotspot = value;
                OnPropertyChanged("SourceConnectorHotspot");
            }
        }

        public Point DestConnectorHotspot
        {
            get { return DestConnector?.Hotspot ?? destConnectorHotspot; }
            set
            {
                destConnectorHotspot = value;
                OnPropertyChanged("DestConnectorHotspot");
            }
        }
    }

    /// <summary>
    /// Builds the diagram of a statement's plan tree.
    /// </summary>
    public static class ExecutionPlanViewModelManager
    {
        public static ExecutionPlanViewModel CreateExecutionPlanViewModel(BaseStatementViewModel statement, ExecutionPlanOptions options)
        {
            var result = new ExecutionPlanViewModel();
            foreach (QueryPlanItemViewModel item in statement.Root.NextItems)
            {
                AddNode(result, item);
            }
            result.UpdateThicknessSources();
            return result;
        }

        /// <summary>
        /// Adds the item's node, then one input connector per input, each joined by an arrow to
        /// the output connector of that input's node.
        /// </summary>
        private static NodeViewModel AddNode(ExecutionPlanViewModel diagram, QueryPlanItemViewModel item)
        {
            var node = new NodeViewModel(item.Name, item) { IconName = item.IconName };
            diagram.Nodes.Add(node);

            for (int i = 0; i < item.NextItems.Count; i++)
            {
                var input = new ConnectorViewModel("In" + (i + 1), 0);
                node.InputConnectors.Add(input);

                NodeViewModel childNode = AddNode(diagram, item.NextItems[i]);
                var output = new ConnectorViewModel("Out1", 0);
                childNode.OutputConnectors.Add(output);

                diagram.Connections.Add(new EexPlanConnectionViewModel
                {
                    Connection = item.NextItems[i],
                    SourceConnector = output,
                    DestConnector = input
                });
            }
            return node;
        }
    }
}
