namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    using System.Collections.Generic;
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Join;
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

    /// <summary>
    /// Join diagram of a statement: a node per joined table and an arrow per join condition.
    /// </summary>
    public class JoinDiagramViewModel
    {
        public JoinDiagramViewModel()
        {
            Nodes = new ImpObservableCollection<NodeViewModel>();
            Connections = new ImpObservableCollection<IConnectionViewModel>();
        }

        public ImpObservableCollection<NodeViewModel> Nodes { get; private set; }

        public ImpObservableCollection<IConnectionViewModel> Connections { get; private set; }
    }

    public static class JoinDiagramViewModelManager
    {
        /// <summary>
        /// One node for each table the conditions name (in the order first named), and an arrow from
        /// the left table of each condition to its right table, carrying the condition.
        /// </summary>
        public static JoinDiagramViewModel CreateJoinDiagramViewModel(List<JoinCondition> conditions)
        {
            var result = new JoinDiagramViewModel();
            var tableNodes = new Dictionary<TTable, NodeViewModel>();

            NodeViewModel GetNode(TTable table)
            {
                if (!tableNodes.TryGetValue(table, out var node))
                {
                    node = new NodeViewModel(table.Name, table);
                    table.NodeViewModel = node;
                    node.InputConnectors.Add(new ConnectorViewModel("In1", 0D));
                    node.OutputConnectors.Add(new ConnectorViewModel("Out1", 0D));
                    tableNodes.Add(table, node);
                    result.Nodes.Add(node);
                }
                return node;
            }

            foreach (JoinCondition condition in conditions)
            {
                if (condition.LeftTable == null || condition.RightTable == null)
                {
                    continue;
                }

                NodeViewModel left = GetNode(condition.LeftTable);
                NodeViewModel right = GetNode(condition.RightTable);
                result.Connections.Add(new EexPlanConnectionViewModel
                {
                    Connection = condition.RightTable,
                    SourceConnector = left.OutputConnectors[0],
                    DestConnector = right.InputConnectors[0]
                });
            }

            return result;
        }
    }
}
