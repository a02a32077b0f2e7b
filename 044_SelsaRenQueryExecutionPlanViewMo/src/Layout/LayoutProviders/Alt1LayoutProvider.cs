/*
 * Lays out plan nodes as trees, starting at each node with no output connectors and recursing
 * through input connections to their source nodes. Two passes run over the same trees: a
 * horizontal one writes TempX/TempY and a vertical one writes VTempX/VTempY. Only TempX/TempY are
 * copied into X/Y at the end. The ref x/y parameters carry a running cursor through the recursion.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders
{
    class Alt1LayoutProvider
    {
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            var firstNode = nodesList.FirstOrDefault();
            // The null-conditional gives null for an empty list, and null != false is true, so an
            // empty list or an unsized first node stops the layout.
            if (firstNode?.Size.IsEmpty != false) return;

            var layoutChange = 0;
            if (arg != null)
            {
                // An Add gives +10 row height and any other action gives −10. For example, a
                // tallest node of 40 after an Add gives a maxHeight of 50.
                layoutChange = (arg.Action == NotifyCollectionChangedAction.Add) ? 10 : -10;
            }

            var maxWidth = nodesList.Max(n => n.Size.Width);
            var maxHeight = nodesList.Max(n => n.Size.Height) + layoutChange;

            var layoutContext = new LayoutContext(stretchFactor, flattenFactor, maxWidth, maxHeight);
            var layoutContextV = new LayoutContext(stretchFactor, flattenFactor, maxWidth, maxHeight, true);

            foreach (var node in nodesList)
            {
                if(node.OutputConnectors.Count == 0)
                {
                    int x = 0, y = 0;                
                    handleNode(layoutContext, node, ref x, ref y);
                }
            }
            foreach (var node in nodesList)
            {
                if (node.OutputConnectors.Count == 0)
                {
                    int x = 0, y = 0;
                    handleNode(layoutContextV, node, ref x, ref y);
                }
            }

            foreach (var node in nodesList)
            {
                node.X = node.TempX;
                node.Y = node.TempY;
            }
        }

        /// <summary>
        /// All connections on one connector share the same cursor, and no spacing is added between
        /// them.
        /// </summary>
        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections, ref int x, ref int y)
        {
            foreach (var c in connections)
            {
                handleNode(ctx, c.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref int x, ref int y)
        {
            // Every visited node has its statement expanded as a side effect.
            node.BaseStmt.IsExpanded = true;
            if (ctx.IsVerticalContex)
            {
                // Children sit one level deeper. With y=0, a spacing of 110 and a flatten factor
                // of 0.5, curY = 0+110+50 = 160.
                var curY = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor); 
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    ConnectorViewModel c = node.InputConnectors[i];
                    handleConnection(ctx, c.AttachedConnections, ref x, ref curY);
                    // Spacing goes only between siblings. Because x is ref, the caller sees the
                    // widened cursor.
                    if (i != node.InputConnectors.Count - 1)
                        x += ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                }

                // The axes are swapped here, so the depth cursor y becomes VTempX.
                node.VTempX = y;
                node.VTempY = x;

                return;
            }

            // The children's column sits right of this node. With x=0, a width of 120 and a
            // stretch factor of 0.3, curX = 0+125+30 = 155.
            int curX = x + Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
            for (int i = 0; i < node.InputConnectors.Count; i++)
            {
                ConnectorViewModel c = node.InputConnectors[i];
                handleConnection(ctx, c.AttachedConnections, ref curX, ref y);
                if (i != node.InputConnectors.Count - 1)
                    y += ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
            }

            // The node takes y after its subtrees advanced it, so it lines up with the row of its
            // last input.
            node.TempX = x;
            node.TempY = y;
        }
    }
}
