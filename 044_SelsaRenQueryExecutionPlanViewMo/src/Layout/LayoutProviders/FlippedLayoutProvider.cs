/*
 * Arranges connected nodes in trees that run from each node without output connectors. In the
 * horizontal pass, input connectors are visited last-to-first and a parent is aligned with the
 * source visited last rather than averaged. LayoutNodes walks every root once with a horizontal
 * context filling TempX/TempY and once with a vertical context filling VTempX/VTempY. It then
 * copies only TempX/TempY into X/Y. handleNode and handleConnection recurse into each other and
 * share integer x and y by ref.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders
{
    internal class FlippedLayoutProvider
    {
        /// <summary>
        /// An empty list, or a first node whose Size is Size.Empty, ends the call before any
        /// position changes.
        /// </summary>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList, double stretchFactor, double flattenFactor, NotifyCollectionChangedEventArgs arg)
        {
            NodeViewModel first = nodesList.FirstOrDefault();

            if (first == null || first.Size.IsEmpty)
                return;

            int addOffset = 0;

            // Add raises maxHeight by 10, any other action lowers it by 10, and a null arg leaves
            // it unchanged.
            if (arg != null)
                addOffset = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxWidth = nodesList.Max(n => n.Size.Width);
            double maxHeight = nodesList.Max(n => n.Size.Height) + addOffset;

            // main contexts
            var mainCtx = new LayoutContext(stretchFactor, flattenFactor, maxWidth , maxHeight);
            var mainCtxVert = new LayoutContext(stretchFactor, flattenFactor, maxWidth , maxHeight, true);

            // Every root restarts at (0, 0), so roots share the origin.
            foreach (NodeViewModel n in nodesList)
            {
                if(n.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(mainCtx, n, ref x, ref y);
                }
            }
            foreach (NodeViewModel n in nodesList)
            {
                if (n.OutputConnectors.Count == 0)
                {
                    int x = 0;
                    int y = 0;
                    handleNode(mainCtxVert, n, ref x, ref y);
                }
            }

            // The vertical values are not copied; X and Y come from the horizontal pass alone.
            foreach (var node in nodesList)
            {
                node.X = node.TempX;            
                node.Y = node.TempY;
            }
        }

        /// <summary>
        /// Sources are laid out in connection order, and the ref parameters carry their advance on
        /// to the next.
        /// </summary>
        private static void handleConnection(LayoutContext ctx, ImpObservableCollection<IConnectionViewModel> connections, ref int x, ref int y)
        {
            foreach(var c in connections)
            {
                handleNode(ctx, c.SourceConnector.ParentNode, ref x, ref y);
            }
        }

        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref int x, ref int y)
        {
            // Visiting a node expands it; repeated visits overwrite its position.
            node.BaseStmt.IsExpanded = true;
            if (ctx.IsVerticalContex)
            {
                // The vertical pass swaps axes: depth rides in the y parameter, grown by the
                // spacing and flatten term, while siblings step along x with the stretch term.
                int tempX = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var conn = node.InputConnectors[i];

                    handleConnection(ctx, conn.AttachedConnections, ref x, ref tempX);

                    if (i != node.InputConnectors.Count - 1)
                    {
                        x = x + ctx.MIN_LAYOUT_SPACING_X + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                    }
                }
                // Values are stored swapped: depth goes to VTempX and the sibling position to
                // VTempY, taken after the last source rather than as a mean.
                node.VTempX = y;
                node.VTempY = x;
                
            }
            else
            {
                // Children sit one rounded node width plus 5, plus the truncated stretch term, to
                // the right.
                int tempX = x + Convert.ToInt32(node.Size.Width + 5) + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                // Walking from the last connector to the first places the last input highest.
                for (int i = node.InputConnectors.Count - 1; i >= 0; i--)
                {
                    var conn = node.InputConnectors[i];

                    handleConnection(ctx, conn.AttachedConnections, ref tempX, ref y);

                    if (i != 0)
                    {
                        y = y + ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                // With two leaf inputs and gap s, input 1 gets y 0, input 0 gets s, and the parent
                // gets s, level with input 0.
                node.TempX = x;
                node.TempY = y;
            }
        }
    }
}
