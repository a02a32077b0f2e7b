/*
 * Places connected nodes in trees that grow rightward from each node with no output connectors,
 * using integer coordinates. Depth sets X, leaves stack along a shared running y, and a parent is
 * centred on the integer mean of its sources' Y. LayoutNodes runs the recursion from every root
 * twice. The horizontal context fills TempX/TempY and the vertical one fills VTempX/VTempY, and
 * only the horizontal values are then copied to X and Y. handleNode and handleConnection call each
 * other and carry x and y by ref.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders
{
    internal class CenteredLayoutProvider
    {
        /// <summary>
        /// Same flow as the other providers, but the running x and y are ints, so each scaled
        /// factor is truncated before it is added.
        /// </summary>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            NodeViewModel first = nodesList.FirstOrDefault();

            if (first == null || first.Size.IsEmpty)
                return;

            int addOffset = 0;

            // No change event leaves maxHeight at the tallest node; Add adds 10, and any other
            // action subtracts 10.
            if (arg != null)
                addOffset = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxWidth = nodesList.Max(n => n.Size.Width);
            double maxHeight = nodesList.Max(n => n.Size.Height) + addOffset;

            // main contexts
            var mainCtx = new LayoutContext(stretchFactor, flattenFactor, maxWidth , maxHeight);
            var mainCtxVert = new LayoutContext(stretchFactor, flattenFactor, maxWidth , maxHeight, true);

            // Each root begins at (0, 0), so several roots start from the same origin.
            foreach (NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(mainCtx, n, ref x, ref y);
                }
            }
            // The vertical walk fills only VTempX and VTempY.
            foreach (NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(mainCtxVert, n, ref x, ref y);
                }
            }

            // Only TempX and TempY become the node's X and Y.
            foreach (var node in nodesList)
            {
                node.X = node.TempX;            
                node.Y = node.TempY;
            }

        }

        /// <summary>
        /// handleNode only reads x, so every source of these connections gets the same x, while y
        /// keeps advancing.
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
            // Every visited node is expanded; a node reached twice is repositioned, and the later
            // visit wins.
            node.BaseStmt.IsExpanded = true;
            if (ctx.IsVerticalContex)
            {
                // The scaled stretch term is truncated first, so a product of 12.9 adds 12 to the
                // depth step.
                int tempX = x + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var conn = node.InputConnectors[i];

                    handleConnection(ctx, conn.AttachedConnections, ref tempX, ref y);

                    if (i != node.InputConnectors.Count - 1)
                    {
                        // Spacing between consecutive input connectors, none after the last.
                        y = y + ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                node.VTempX = x;
                // The vertical mean is computed in double, so fractional VTempY values survive.
                if (node.InputConnectors.Count > 0)
                {
                    double val = 0;
                    int cnt = 0;
                    foreach (var conn in node.InputConnectors)
                    {
                        foreach (var source in conn.AttachedConnections)
                        {
                            val += source.SourceConnector.ParentNode.VTempY;
                            cnt++;
                        }
                    }
                    node.VTempY = val / cnt;
                }
                else
                {
                    node.VTempY = y;
                }

            }
            else
            {
                // In the horizontal pass the depth step is the node's width plus 5, rounded to
                // int, plus the truncated stretch term.
                int tempX = x + Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var conn = node.InputConnectors[i];

                    handleConnection(ctx, conn.AttachedConnections, ref tempX, ref y);

                    if (i != node.InputConnectors.Count - 1)
                    {
                        y = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                node.TempX = x;
                if (node.InputConnectors.Count > 0)
                {
                    // This is an integer mean: each source's TempY is truncated and the sum is
                    // divided with integer division, so sources at 0 and 51 give 25. If no
                    // connector has attachments, cnt stays 0 and the running y is used.
                    int val = 0;
                    int cnt = 0;
                    foreach (var conn in node.InputConnectors)
                    {
                        foreach (var source in conn.AttachedConnections)
                        {
                            val += (int)source.SourceConnector.ParentNode.TempY;
                            cnt++;
                        }
                    }
                    node.TempY = cnt > 0 ? val / cnt : y;
                }
                else
                {
                    // A leaf takes the running y, which is what stacks the leaves one below
                    // another.
                    node.TempY = y;
                } 
            }
        }

    }
}
