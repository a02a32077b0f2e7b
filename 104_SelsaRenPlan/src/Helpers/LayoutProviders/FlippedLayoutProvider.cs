/*
 * Positions plan nodes as trees rooted at each node with no output connectors. A horizontal pass
 * fills TempX/TempY, a vertical pass fills VTempX/VTempY, and TempX/TempY are then copied into
 * X/Y. Each node takes the cursor position left after its own inputs are laid out, rather than a
 * mean of its sources. The horizontal pass visits input connectors from last to first, so the
 * first connector's sources end up lowest and the parent sits level with the source visited last.
 */
using SelsaRen.ExecutionPlanModel;
using SelsaRen.ExecutionPlanModel.Utils;
using SelsaRen.Plan.ViewModel.Layout;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace SelsaRen.Plan.Helpers.LayoutProviders
{
    /// <summary>
    /// Flipped Layout provider class
    /// </summary>
    internal class FlippedLayoutProvider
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

            // Nothing is moved for an empty list or an unmeasured first node.
            if (root == null || root.Size.IsEmpty)
                return;

            // This value changes only the height passed to the contexts: 10 on Add, -10 for any
            // other action, and 0 without args.
            int MIN_LAYOUT_SPACING_Y = 0;

            if (arg != null)
                MIN_LAYOUT_SPACING_Y = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxNodeWidth = nodesList.Max(n => n.Size.Width);
            double maxNodeHeight = nodesList.Max(n => n.Size.Height) + MIN_LAYOUT_SPACING_Y;

            LayoutContext ctx = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, false);
            LayoutContext ctxVert = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, true);

            // Every node without output connectors is walked from (0, 0).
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

            // Only the horizontal pass reaches X and Y, and a node visited more than once keeps
            // its last write.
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
        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections,
            ref int x, ref int y)
        {
            // x and y are shared by reference across all sources, so each subtree continues from
            // wherever the previous one left the cursor.
            foreach (var conn in connections)
            {
                handleNode(ctx, conn.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        /// <summary>
        /// Handle node method
        /// </summary>
        /// <param name="ctx">Layout context parameter</param>
        /// <param name="node">Node parameter</param>
        /// <param name="x">X value parameter</param>
        /// <param name="y">Y value parameter</param>
        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref int x, ref int y)
        {
            node.BaseStmt.IsExpanded = true;

            if (ctx.IsVerticalContex)
            {
                // In the vertical pass, the depth offset travels in the y parameter and the
                // sibling cursor in x. That is why the stored values are swapped below: VTempX
                // takes y and VTempY takes x.
                int yOffset = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        handleConnection(ctx, inputConnector.AttachedConnections, ref x, ref yOffset);

                        if (i != node.InputConnectors.Count - 1)
                            x += ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                    }
                }
                node.VTempX = y;
                node.VTempY = x;
            }
            else
            {
                int xOffset = x + Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                // Walking connectors from last to first puts the last connector's sources on the
                // first rows. For example, with a row step of 40 and two leaf inputs, input 1 gets
                // row 0, input 0 gets row 40, and this node gets 40.
                for (int i = node.InputConnectors.Count - 1; i >= 0; i--)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        handleConnection(ctx, inputConnector.AttachedConnections, ref xOffset, ref y);

                        if (i != 0)
                            y += ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                node.TempX = x;
                // The node takes the row the cursor reached after its inputs, so a leaf simply
                // takes the current row.
                node.TempY = y;
            }
        }
    }
}
