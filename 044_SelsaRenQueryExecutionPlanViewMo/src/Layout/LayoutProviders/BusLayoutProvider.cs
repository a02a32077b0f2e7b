/*
 * Lays out a graph of connected nodes as trees that grow rightward from every node without output
 * connectors. Each node's X comes from its depth and the widths of the nodes above it. Leaves
 * stack downward along a running y, and each parent takes the mean Y of its sources. LayoutNodes
 * walks every root twice: a horizontal LayoutContext fills TempX/TempY and a vertical one fills
 * VTempX/VTempY. handleNode and handleConnection recurse into each other and share y by ref.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders
{
    internal class BusLayoutProvider
    {
        /// <summary>
        /// arg is the collection change that triggered the layout, or null; here it only shifts the
        /// height passed to both contexts.
        /// </summary>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            NodeViewModel first = nodesList.FirstOrDefault();

            // Nothing is laid out for an empty list, or when the first node's Size is Size.Empty;
            // only the first node is checked.
            if (first == null || first.Size.IsEmpty)
                return;

            int addOffset = 0;

            // An Add raises maxHeight by 10, and every other action lowers it by 10; with a
            // tallest node of 40, Add gives 50 and Remove gives 30.
            if (arg != null)
                addOffset = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxWidth = nodesList.Max(n => n.Size.Width);
            double maxHeight = nodesList.Max(n => n.Size.Height) + addOffset;

            // main contexts
            var mainCtx = new LayoutContext(stretchFactor, flattenFactor, maxWidth , maxHeight);
            var mainCtxVert = new LayoutContext(stretchFactor, flattenFactor, maxWidth , maxHeight, true);

            // Each node without output connectors starts its own recursion at (0, 0), so separate
            // roots share one origin.
            foreach (NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    double x = 0;
                    double y = 0;
                    handleNode(mainCtx, n, ref x, ref y);
                }
            }
            // The second walk repeats the first with the vertical context and writes only VTempX
            // and VTempY.
            foreach (NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    double x = 0;
                    double y = 0;
                    handleNode(mainCtxVert, n, ref x, ref y);
                }
            }

            // Only the horizontal results reach X and Y; the vertical values stay on the nodes.
            foreach (var node in nodesList)
            {
                node.X = node.TempX;            
                node.Y = node.TempY;
            }

        }

        /// <summary>
        /// Lays out the source node of each connection; y is shared by ref, so each source
        /// continues below the one before it.
        /// </summary>
        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections, ref double x, ref double y)
        {
            double tempX = x;

            foreach (var c in connections)
            {
                handleNode(ctx, c.SourceConnector.ParentNode, ref x, ref y);
                x = tempX;
            }
        }

        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref double x, ref double y)
        {
            // Every node reached is expanded; a node reached through several connections is placed
            // again on each visit, and the last write stands.
            node.BaseStmt.IsExpanded = true;
            if (ctx.IsVerticalContex)
            {
                // In the vertical pass each depth level adds a fixed step that ignores node width.
                double tempX = x + ctx.MIN_LAYOUT_SPACING_Y + (double)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var conn = node.InputConnectors[i];

                    handleConnection(ctx, conn.AttachedConnections, ref tempX, ref y);

                    if (i != node.InputConnectors.Count - 1)
                    {
                        // Gap between sibling inputs; the (int) cast truncates the scaled flatten
                        // value, so 2.7 adds 2.
                        y = y + (double)(ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor));
                    }
                }
                node.VTempX = x;
                if (node.InputConnectors.Count > 0)
                {
                    // The parent's VTempY is the mean of its sources' VTempY, which the recursive
                    // calls above have just set.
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
                // Children sit one node width plus 5 further right; Convert.ToInt32 rounds ties to
                // even, so a width of 100.5 gives 106 before the stretch term is added.
                double tempX = x + Convert.ToInt32(node.Size.Width + 5) + (double)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var conn = node.InputConnectors[i];

                    handleConnection(ctx, conn.AttachedConnections, ref tempX, ref y);

                    if (i != node.InputConnectors.Count - 1)
                    {
                        // y grows only between input connectors and not after the last, so a chain
                        // of single inputs stays on one y.
                        y = y + (double)(ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor));
                    }
                }
                node.TempX = x;
                if (node.InputConnectors.Count > 0)
                {
                    // With sources at TempY 0 and 50 the parent gets 25, centred between them; a
                    // leaf instead takes the running y.
                    double val = 0;
                    int cnt = 0;
                    foreach (var conn in node.InputConnectors)
                    {
                        foreach (var source in conn.AttachedConnections)
                        {
                            val += source.SourceConnector.ParentNode.TempY;
                            cnt++;
                        }
                    }
                    node.TempY = val / cnt;
                }
                else
                {
                    node.TempY = y;
                } 
            }
        }


    }
}
