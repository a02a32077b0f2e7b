/*
 * Positions plan nodes as trees rooted at each node with no output connectors, recursing through
 * input connections to their source nodes. The walk runs twice, once with a horizontal context
 * that fills TempX/TempY and once with a vertical context that fills VTempX/VTempY. Only
 * TempX/TempY are then copied to X/Y. handleNode and handleConnection pass int x and y by
 * reference, so y is a single row cursor that advances between connectors throughout the walk. A
 * node with inputs is centred on the mean row of its direct sources, and in the horizontal pass
 * that mean is computed in whole numbers.
 */
using System;
using System.Collections.Specialized;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.Plan.ViewModel.Layout;
using System.Windows;
using System.Linq;
using SelsaRen.ExecutionPlanModel.Utils;

namespace SelsaRen.Plan.Helpers.LayoutProviders
{
    /// <summary>   
    /// Centered Layout provider class 
    /// </summary>
    internal class CenteredLayoutProvider
    {
        /// <summary>
        /// Layout nodes method
        /// </summary>
        /// <param name="nodesList">Node list parameter</param>
        /// <param name="stretchFactor">Stretch factor parameter</param>
        /// <param name="flattenFactor">Flatten factor parameter</param>
        /// <param name="arg">Change in collection parameter</param>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, 
            double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            NodeViewModel root = nodesList.FirstOrDefault();
            // Nothing is moved when the list is empty or its first node has no size yet.
            if (root == null || root.Size.IsEmpty)
                return;

            // This value is used only for the height given to the contexts: 10 on Add, -10 on any
            // other action, and 0 without change args.
            int MIN_LAYOUT_SPACING_Y = 0;

            if (arg != null)
                MIN_LAYOUT_SPACING_Y = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxNodeWidth = nodesList.Max(n => n.Size.Width);
            double maxNodeHeight = nodesList.Max(n => n.Size.Height)+ MIN_LAYOUT_SPACING_Y;

            LayoutContext ctx = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, false);
            LayoutContext ctxVert = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, true);

            // Each node without output connectors roots its own walk at (0, 0), so several such
            // roots share the origin.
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

            // X and Y take the horizontal results, and a node visited more than once keeps its
            // last write.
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
        /// <param name="x">X value parameter</param>
        /// <param name="y">Y value parameter</param>
        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections, ref int x, ref int y)
        {
            // handleNode never assigns x, so every source in the list is laid out from the same
            // column, while y carries on from one source to the next.
            foreach (var conn in connections)
            {
                handleNode(ctx, conn.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        /// <summary>
        /// Handle node method
        /// </summary>
        /// <param name="ctx">Context layout parameter</param>
        /// <param name="node">Node parameter</param>
        /// <param name="x">X value parameter</param>
        /// <param name="y">Y value parameter</param>
        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref int x, ref int y)
        {
            node.BaseStmt.IsExpanded = true;

            if (ctx.IsVerticalContex)
            {
                // The vertical pass uses ctx.MIN_LAYOUT_SPACING_Y as the column step and
                // ctx.MIN_LAYOUT_SPACING_X as the row step, with both scaled factors truncated to
                // int.
                int x1 = x + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        handleConnection(ctx, inputConnector.AttachedConnections, ref x1, ref y);

                        if (i != node.InputConnectors.Count - 1)
                            y += ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                node.VTempX = x;

                if (node.InputConnectors.Count > 0)
                {
                    double sumY = 0;
                    int count = 0;
                    foreach (var inputConnector in node.InputConnectors)
                    {
                        foreach (var conn in inputConnector.AttachedConnections) { sumY += conn.SourceConnector.ParentNode.VTempY; count++; }
                    }
                    // This mean stays a double, unlike the mean in the horizontal pass.
                    node.VTempY = sumY / count;
                }
                else
                {
                    // Leaves take the current cursor row.
                    node.VTempY = y;
                }
            }
            else
            {
                // The column step is the node width plus 5, rounded by Convert.ToInt32, plus the
                // truncated scaled stretch factor. For example, a width of 80.6 gives 86 before
                // that term.
                int x1 = x + Convert.ToInt32(node.Size.Width+5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        handleConnection(ctx, inputConnector.AttachedConnections, ref x1, ref y);

                        // Rows advance only between connectors and never after the last one.
                        if (i != node.InputConnectors.Count - 1)
                            y += ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                node.TempX = x;

                if (node.InputConnectors.Count > 0)
                {
                    // Source rows are truncated to int, summed, and then divided with integer
                    // division, which truncates again: rows 0 and 45 give TempY 22.
                    int sumY = 0;
                    int count = 0;
                    foreach (var inputConnector in node.InputConnectors)
                    {
                        foreach (var conn in inputConnector.AttachedConnections) { sumY += (int)conn.SourceConnector.ParentNode.TempY; count++; }
                    }
                    // A node whose connectors have no attached connections falls back to the
                    // cursor row instead of dividing by zero.
                    node.TempY = count > 0 ? sumY / count : y;
                }
                else
                {
                    node.TempY = y;
                }
            }
        }
    }
}
