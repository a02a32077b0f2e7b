/*
 * Positions plan nodes as trees rooted at each node with no output connectors. Every node is
 * placed on its cursor row before its inputs, so a parent lines up with its first source.
 * LayoutNodes runs a horizontal walk into TempX/TempY and a vertical walk into VTempX/VTempY, then
 * copies TempX/TempY to X/Y. handleNode and handleConnection share x and y by reference, and after
 * a node finishes, the cursor is left at the deepest row its subtree used. Between connectors,
 * rows already spanned by a deeper subtree are queued and reused by a following input whose
 * sources all lack input connectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.Specialized;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.Plan.ViewModel.Layout;
using SelsaRen.ExecutionPlanModel.Utils;

namespace SelsaRen.Plan.Helpers.LayoutProviders
{
    /// <summary>
    /// Normal Layout provider class
    /// </summary>
    internal class NormalLayoutProvider
    {
        /// <summary>
        /// Layout nodes method
        /// </summary>
        /// <param name="nodesList">Node list parameter</param>
        /// <param name="stretchFactor">Stretch factor parameter</param>
        /// <param name="flattenFactor">Flatten factor parameter</param>
        /// <param name="arg">Change in collection parameter</param>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            NodeViewModel root = nodesList.FirstOrDefault();
            
            // An empty list or an unmeasured first node leaves positions as they were.
            if (root == null || root.Size.IsEmpty)
                return;

            // This value only alters the height passed to the contexts: 10 on Add, -10 for any
            // other action, and 0 without args.
            int MIN_LAYOUT_SPACING_Y = 0;

            if (arg != null)
                MIN_LAYOUT_SPACING_Y = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxNodeWidth = nodesList.Max(n => n.Size.Width);
            double maxNodeHeight = nodesList.Max(n => n.Size.Height) + MIN_LAYOUT_SPACING_Y;

            LayoutContext ctx = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, false);
            LayoutContext ctxVert = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, true);

            // Each node with no output connectors is walked from (0, 0).
            foreach (NodeViewModel node in nodesList)
            {
                if (node.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(ctx, node, ref x, ref y);
                }
            }

            foreach (NodeViewModel node in nodesList)
            {
                if (node.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(ctxVert, node, ref x, ref y);
                }
            }

            // X and Y receive only the horizontal pass, and a node visited more than once keeps
            // the values from its last visit.
            foreach (NodeViewModel node in nodesList)
            {
                node.X = node.TempX;
                node.Y = node.TempY;
            }
        }

        /// <summary>
        /// Handle connection method
        /// </summary>
        /// <param name="ctx">Layout context parameter</param>
        /// <param name="connections">Connections list parameter</param>
        /// <param name="x">X value</param>
        /// <param name="y">Y value</param>
        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections, ref int x, ref int y)
        {
            // Sources in one list share the cursor, so each one starts at the row where the
            // previous subtree left y.
            foreach (var conn in connections)
            {
                handleNode(ctx, conn.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        /// <summary>
        /// Handle node method
        /// </summary>
        /// <param name="ctx">Layout context parameter</param>
        /// <param name="node">Node value</param>
        /// <param name="x">X value</param>
        /// <param name="y">Y value</param>
        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref int x, ref int y)
        {
            node.BaseStmt.IsExpanded = true;

            if (ctx.IsVerticalContex)
            {
                // The node is stored before its inputs, with the axes swapped: the sibling cursor
                // x becomes VTempY and the depth y becomes VTempX.
                node.VTempX = y; node.VTempY = x;

                // This value is passed as the y argument below, so the sources receive it as their
                // depth.
                int xOffset = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);

                Queue<int> parentCoordinates = new Queue<int>();

                int nodesSpacing = ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                int yMax = x;

                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        int oldY = x;
                        handleConnection(ctx, inputConnector.AttachedConnections, ref x, ref xOffset);
                        yMax = Math.Max(yMax, x);

                        if (i != node.InputConnectors.Count - 1)
                        {
                            // These are the rows the previous subtree advanced through, counted in
                            // whole spacings and queued for reuse.
                            int nrOfAddedCoordinates = (x - oldY) / nodesSpacing;

                            for (int j = 1; j <= nrOfAddedCoordinates; j++)
                                parentCoordinates.Enqueue(oldY + j * nodesSpacing);

                            if (node.InputConnectors[i + 1].AttachedConnections.Where(c => c.SourceConnector != null).Sum(c => c.SourceConnector.ParentNode.InputConnectors.Count) == 0 && parentCoordinates.Count > 0)
                                x = parentCoordinates.Dequeue();
                            else
                                x = yMax + nodesSpacing;
                        }
                    }
                }
                // Leaving x at yMax tells the caller how far this subtree reached along the
                // sibling axis.
                x = yMax;
            }
            else
            {
                // Recording the position before the inputs puts this node on the same row as its
                // first source.
                node.TempX = x; node.TempY = y;

                int xOffset = x + Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);

                Queue<int> parentCoordinates = new Queue<int>();

                int nodesSpacing = ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                int yMax = y;

                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        int oldY = y;
                        // After this call y is the deepest row the subtree used, because each
                        // handleNode ends by setting y to its yMax.
                        handleConnection(ctx, inputConnector.AttachedConnections, ref xOffset, ref y);
                        yMax = Math.Max(yMax, y);

                        if (i != node.InputConnectors.Count - 1)
                        {
                            // Example with a spacing of 40: a first subtree that moves y from 0 to
                            // 80 queues rows 40 and 80. If the next connector's sources all lack
                            // inputs, it takes row 40; otherwise it starts at yMax + 40 = 120.
                            int nrOfAddedCoordinates = (y - oldY) / nodesSpacing;

                            for (int j = 1; j <= nrOfAddedCoordinates; j++)
                                parentCoordinates.Enqueue(oldY + j * nodesSpacing);

                            // Queued rows persist across connectors of this node, so later
                            // leaf-only inputs can still take rows left unused earlier.
                            if (node.InputConnectors[i + 1].AttachedConnections.Where(c=>c.SourceConnector!=null).Sum(c => c.SourceConnector.ParentNode.InputConnectors.Count) == 0 && parentCoordinates.Count > 0)
                                y = parentCoordinates.Dequeue();
                            else
                                y = yMax + nodesSpacing;
                        }
                    }
                }
                // Leaving y at yMax tells the caller how far down this subtree reached, even when
                // a reused row left y lower.
                y = yMax;
            }
        }
    }
}
