/*
 * Lays out plan-graph nodes by walking backwards from each node with no output connectors, through
 * its input connections, to their source nodes, recursively. The walk runs twice: once in a
 * horizontal context and once in a vertical one, and each pass writes to its own temporary fields.
 * Only the horizontal results, TempX and TempY, are copied into X and Y. Coordinates pass through
 * ref parameters, so a child's advance moves the value its parent and later siblings see.
 */
using SelsaRen.ExecutionPlanModel;
using SelsaRen.ExecutionPlanModel.Utils;
using SelsaRen.Plan.ViewModel.Layout;
using System.Collections.Specialized;
using System.Linq;

namespace SelsaRen.Plan.Helpers.LayoutProviders
{
    internal class Alt1LayoutProvider
    {
        /// <summary>
        /// Does nothing when the list is empty or the first node has no measured size yet. When a
        /// change event is given, the maximum height is raised by 10 for an Add and lowered by 10
        /// for any other action.
        /// </summary>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            var rootNode = nodesList.FirstOrDefault();
            if (rootNode != null && !rootNode.Size.IsEmpty)
            {
                var liner = 0;
                if (arg != null)
                    liner = (arg.Action == NotifyCollectionChangedAction.Add) ? 10 : -10;

                var maxWidth = nodesList.Max(n => n.Size.Width);
                var maxHeight = nodesList.Max(n => n.Size.Height) + liner;

                var Hctx = new LayoutContext(stretchFactor, flattenFactor, maxWidth, maxHeight, false);
                var Vctx = new LayoutContext(stretchFactor, flattenFactor, maxWidth, maxHeight, true);
                foreach (var node in nodesList)
                {
                    if (node.OutputConnectors.Count == 0)
                    {
                        var x = 0;
                        var y = 0;
                        handleNode(Hctx, node, ref x, ref y);
                    }
                }

                foreach (var node in nodesList)
                {
                    if (node.OutputConnectors.Count == 0)
                    {
                        var x = 0;
                        var y = 0;
                        handleNode(Vctx, node, ref x, ref y);
                    }
                }

                foreach (var node in nodesList)
                {
                    node.X = node.TempX;
                    node.Y = node.TempY;
                }
            }
        }

        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections, ref int x, ref int y)
        {
            foreach (var item in connections)
            {
                handleNode(ctx, item.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref int x, ref int y)
        {
            //expand node
            node.BaseStmt.IsExpanded = true;

            if (ctx.IsVerticalContex)
            {
                // This branch mirrors the horizontal one with the axes swapped: y steps one row
                // per level, x advances between inputs, and the results are stored transposed.
                var tempY = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    handleConnection(ctx, inputConnector.AttachedConnections, ref x, ref tempY);
                    if (i != node.InputConnectors.Count - 1)
                        x = x + ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                }
                node.VTempX = y;
                node.VTempY = x;
            }
            else
            {
                // Children sit one column to the right: past this node's width plus 5 plus the
                // scaled stretch. Example: x 0, width 100 and a scaled stretch of 20 put the
                // inputs at x 125. Siblings share that column while y advances between input
                // connectors. The node takes the final y, so it lines up with its last input.
                var tempX = x + System.Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    handleConnection(ctx, inputConnector.AttachedConnections, ref tempX, ref y);
                    if (i != node.InputConnectors.Count - 1)
                        y = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                }
                node.TempX = x;
                node.TempY = y;
            }
        }
    }
}
