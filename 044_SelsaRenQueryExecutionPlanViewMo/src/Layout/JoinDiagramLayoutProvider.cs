namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout
{
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;

    /// <summary>
    /// Lays a join diagram out in columns: a table sits one column right of the rightmost table
    /// joined into it, tables of one column stack downwards.
    /// </summary>
    public class JoinDiagramLayoutProvider
    {
        private const double NodeWidth = 200;
        private const double NodeHeight = 100;
        private const double SpacingX = 100;
        private const double SpacingY = 60;

        private readonly JoinDiagramViewModel m_diagram;

        public JoinDiagramLayoutProvider(JoinDiagramViewModel diagram)
        {
            m_diagram = diagram;
        }

        public void LayoutNodes()
        {
            var column = m_diagram.Nodes.ToDictionary(n => n, n => 0);

            // a join chain is at most as long as there are tables
            for (int pass = 0; pass < m_diagram.Nodes.Count; pass++)
            {
                foreach (IConnectionViewModel connection in m_diagram.Connections)
                {
                    NodeViewModel source = connection.SourceConnector?.ParentNode;
                    NodeViewModel dest = connection.DestConnector?.ParentNode;
                    if (source != null && dest != null && source != dest && column[dest] <= column[source] && column[source] < m_diagram.Nodes.Count)
                    {
                        column[dest] = column[source] + 1;
                    }
                }
            }

            var rows = new Dictionary<int, int>();
            foreach (NodeViewModel node in m_diagram.Nodes)
            {
                int c = column[node];
                rows.TryGetValue(c, out int r);
                rows[c] = r + 1;
                node.X = SpacingX + c * (NodeWidth + SpacingX);
                node.Y = SpacingY + r * (NodeHeight + SpacingY);
            }
        }
    }
}
