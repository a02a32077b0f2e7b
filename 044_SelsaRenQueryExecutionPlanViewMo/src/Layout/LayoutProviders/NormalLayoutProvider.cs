/*
 * Computes positions for execution plan nodes by walking from each root node, one with no output
 * connectors, back through its input connections. Each root is laid out twice, once in a
 * horizontal context writing TempX/TempY and once in a vertical context writing VTempX/VTempY;
 * only the horizontal result is then copied to X and Y. Within handleNode, depth advances along
 * one axis and siblings along the other, and rows left free beside a deep subtree are reused for
 * following leaf children.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders
{
    class NormalLayoutProvider
    {
        /// <summary>
        /// Only the first node's Size is checked; layout is skipped when the list is empty or that
        /// size is empty. A collection Add adds 10 to maxHeight, any other action subtracts 10, and
        /// a null arg leaves it unchanged.
        /// </summary>
        public static void LayoutNodes(ImpObservableCollection<ExecutionPlanModel.NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            ExecutionPlanModel.NodeViewModel tempSelectionNode = nodesList.FirstOrDefault();
            if (tempSelectionNode == null || tempSelectionNode.Size.IsEmpty)
                return;

            int tempXMargin = 0;
            if(arg != null)
            {
                tempXMargin = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;
            }

            double maxWidth = nodesList.Max((ExecutionPlanModel.NodeViewModel n) => { return n.Size.Width; });
            double maxHeight = nodesList.Max((ExecutionPlanModel.NodeViewModel n) => { return n.Size.Height; }) + tempXMargin;

            var context = new LayoutContext(stretchFactor, flattenFactor, maxWidth, maxHeight, false);
            var vContext = new LayoutContext(stretchFactor, flattenFactor, maxWidth, maxHeight, true);

            //gets the nodes with 0 output connectors
            foreach (ExecutionPlanModel.NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    // Every root starts at (0,0) in its own pass.
                    handleNode(context, n, ref x, ref y);
                }
            }

            foreach (ExecutionPlanModel.NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(vContext, n, ref x, ref y);
                }
            }

            // Only the horizontal pass is applied to X and Y; the vertical coordinates stay on the
            // nodes in VTempX and VTempY.
            foreach (ExecutionPlanModel.NodeViewModel n in nodesList)
            {
                n.X = n.TempX;
                n.Y = n.TempY;

            }
        }

        /// <summary>
        /// Lays out the source node of each attached connection in turn, threading the same x and y
        /// through so each source is placed after the one before it.
        /// </summary>
        private static void handleConnection(LayoutContext ctx, ExecutionPlanModel.Utils.ImpObservableCollection<ExecutionPlanModel.IConnectionViewModel> connections, ref int x, ref int y)
        {
            foreach (var connection in connections)
            {
                handleNode(ctx, connection.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        private static void handleNode(LayoutContext ctx, ExecutionPlanModel.NodeViewModel node, ref int x, ref int y)
        {
            // Every node reached by the walk has its statement marked expanded.
            node.BaseStmt.IsExpanded = true;

            // In the vertical context the parameters swap roles: y carries depth and is written to
            // VTempX, x carries sibling position and is written to VTempY. Levels are
            // MIN_LAYOUT_SPACING_Y plus the flatten term apart and siblings MIN_LAYOUT_SPACING_X
            // plus the stretch term.
            if (ctx.IsVerticalContex)
            {
                node.VTempX = y;
                node.VTempY = x;

                int tmpy = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);

                Queue<int> que = new Queue<int>();
                int spacingX = ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                int tmpX = x;
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    ExecutionPlanModel.ConnectorViewModel connector = node.InputConnectors[i];

                    int tmpx = x;

                    handleConnection(ctx, connector.AttachedConnections, ref x, ref tmpy);
                    tmpX = Math.Max(tmpX, x);
                    if (i != node.InputConnectors.Count - 1)
                    {
                        // Same free-slot reuse as the horizontal branch below, with positions
                        // counted along x instead of y.
                        int cnt = (x - tmpx) / spacingX;
                        for (int j = 1; j <= cnt; j++)
                        {
                            que.Enqueue(tmpx + j * spacingX);
                        }
                        if (node.InputConnectors[i + 1].AttachedConnections.Where((ExecutionPlanModel.IConnectionViewModel c) => { return c.SourceConnector != null; }).Sum((ExecutionPlanModel.IConnectionViewModel c) => { return c.SourceConnector.ParentNode.InputConnectors.Count; }) == 0 && que.Count > 0)
                        {
                            x = que.Dequeue();
                        }
                        else
                        {
                            x = tmpX + spacingX;
                        }
                    }
                }
                // Leaves x at the furthest sibling position any child reached, so the caller
                // places its next sibling past this subtree.
                x = tmpX;
            }
            else
            {
                node.TempX = x;
                node.TempY = y;

                // Children sit one column to the right of this node: its width plus 5 plus the
                // stretch term.
                int tmpx = x + Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);

                Queue<int> que = new Queue<int>();
                int spacingY = ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);

                int tmpY = y;
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    ExecutionPlanModel.ConnectorViewModel connector = node.InputConnectors[i];

                    int tmpy = y;

                    handleConnection(ctx, connector.AttachedConnections, ref tmpx, ref y);
                    tmpY = Math.Max(tmpY, y);
                    if (i != node.InputConnectors.Count - 1)
                    {
                        // Rows spanned by the subtree just placed are free in this column, because
                        // its deeper nodes sit further right. Example: with spacingY 100 and the
                        // subtree moving y from 0 to 200, cnt is 2 and rows 100 and 200 are
                        // queued.
                        int cnt = (y - tmpy) / spacingY;
                        for (int j = 1; j <= cnt; j++)
                        {
                            que.Enqueue(tmpy + j * spacingY);
                        }
                        // If the next connector's sources have no inputs of their own (their input
                        // counts sum to 0), it takes the first queued free row, 100 in the example
                        // above; otherwise it goes below everything placed so far.
                        if (node.InputConnectors[i + 1].AttachedConnections.Where((ExecutionPlanModel.IConnectionViewModel c) => { return c.SourceConnector != null; }).Sum((ExecutionPlanModel.IConnectionViewModel c) => { return c.SourceConnector.ParentNode.InputConnectors.Count; }) == 0 && que.Count > 0)
                        {
                            y = que.Dequeue();
                        }
                        else
                        {
                            // Using the example above, tmpY is 200, so the next sibling starts at
                            // 300.
                            y = tmpY + spacingY;
                        }
                    }
                }
                // Returns with y at the lowest row any child reached, or unchanged for a leaf, so
                // after a leaf the next sibling moves down by exactly spacingY unless a queued row
                // is free.
                y = tmpY;
            }
        }
    }
}
