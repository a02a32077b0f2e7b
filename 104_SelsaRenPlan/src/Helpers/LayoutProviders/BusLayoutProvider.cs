/*
 * Positions plan nodes as trees that grow rightwards from each node with no output connectors,
 * following input connections back to their source nodes. LayoutNodes runs the recursion twice for
 * each such node. One pass uses a horizontal context and writes TempX/TempY, the other uses a
 * vertical context and writes VTempX/VTempY, and afterwards TempX/TempY are copied into X/Y.
 * handleNode and handleConnection call each other with x and y passed by reference, so y is one
 * running row cursor for the whole walk. A node with inputs is centred on the mean row of its
 * direct sources, kept as a double.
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
    /// Bus Layout provider class
    /// </summary>
    internal class BusLayoutProvider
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

            // An empty list or an unmeasured first node leaves every position unchanged.
            if (root == null || root.Size.IsEmpty)
                return;

            // This value changes only the height given to the contexts: 10 after an Add, -10 after
            // any other action, and 0 when no change args are passed.
            int MIN_LAYOUT_SPACING_Y = 0;

            if (arg != null)
                MIN_LAYOUT_SPACING_Y = arg.Action == NotifyCollectionChangedAction.Add ? 10 : -10;

            double maxNodeWidth = nodesList.Max(n => n.Size.Width);
            double maxNodeHeight = nodesList.Max(n => n.Size.Height) + MIN_LAYOUT_SPACING_Y;

            LayoutContext ctx = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, false);
            LayoutContext ctxVert = new LayoutContext(stretchFactor, flattenFactor, maxNodeWidth, maxNodeHeight, true);

            // Only nodes with no output connectors start a walk, and each one starts from (0, 0).
            foreach (NodeViewModel node in nodesList)
            {
                if (node.OutputConnectors.Count == 0)
                {
                    double x = 0;
                    double y = 0;
                    handleNode(ctx, node, ref x, ref y);
                }
            }

            foreach (NodeViewModel node in nodesList)
            {
                if (node.OutputConnectors.Count == 0)
                {
                    double x = 0;
                    double y = 0;
                    handleNode(ctxVert, node, ref x, ref y);
                }
            }

            // Only the horizontal results reach X and Y, and a node reached through several paths
            // keeps whatever its last visit wrote.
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
            ref double x, ref double y)
        {
            // Each source in the list starts from the same x, which is restored after each call. y
            // is not restored, so rows used by one source's subtree push the next source down.
            double assignX = x;
            foreach (var conn in connections)
            {
                handleNode(ctx, conn.SourceConnector.ParentNode, ref x, ref y);
                x = assignX;
            }
        }

        /// <summary>
        /// Handle node method
        /// </summary>
        /// <param name="ctx">Layout context parameter</param>
        /// <param name="node">Node parameter</param>
        /// <param name="x">X value parameter</param>
        /// <param name="y">Y value parameter</param>
        private static void handleNode(LayoutContext ctx, NodeViewModel node, ref double x, ref double y)
        {
            node.BaseStmt.IsExpanded = true;

            if (ctx.IsVerticalContex)
            {
                // In the vertical pass, sources move along x by ctx.MIN_LAYOUT_SPACING_Y plus the
                // scaled stretch factor, and rows advance by ctx.MIN_LAYOUT_SPACING_X. This is the
                // reverse of the horizontal branch.
                double x1 = x + ctx.MIN_LAYOUT_SPACING_Y + (ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);

                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        handleConnection(ctx, inputConnector.AttachedConnections, ref x1, ref y);

                        // The row step is added only between connectors, so a node with a single
                        // input adds no row of its own.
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
                    // The sources were placed by the recursion above, so their VTempY values are
                    // already current here.
                    node.VTempY = sumY/count;
                }
                else
                {
                    // A node without inputs takes the cursor row, which makes leaves fill
                    // successive rows.
                    node.VTempY = y;
                }
            }
            else
            {
                // Sources go one column to the right: x, plus the node width plus 5 rounded by
                // Convert.ToInt32, plus the scaled stretch factor. For example, width 120 at x 0
                // gives 125 plus that term.
                double x1 = x + Convert.ToInt32(node.Size.Width + 5) + (ctx.STREATCH_FLATTEN_SCALE * ctx.StretchFactor);
                for (int i = 0; i < node.InputConnectors.Count; i++)
                {
                    var inputConnector = node.InputConnectors[i];
                    {
                        handleConnection(ctx, inputConnector.AttachedConnections, ref x1, ref y);

                        if (i != node.InputConnectors.Count - 1)
                            y += ctx.MIN_LAYOUT_SPACING_Y + (int)(ctx.STREATCH_FLATTEN_SCALE * ctx.FlattenFactor);
                    }
                }
                node.TempX = x;

                if (node.InputConnectors.Count > 0)
                {
                    double sumY = 0;
                    int count = 0;
                    foreach (var inputConnector in node.InputConnectors)
                    {
                        foreach (var conn in inputConnector.AttachedConnections) { sumY += conn.SourceConnector.ParentNode.TempY; count++; }
                    }
                    // Example with a row step of 40 and two connectors that each feed one leaf:
                    // the first leaf gets TempY 0, y then moves to 40, the second leaf gets 40,
                    // and this node gets 20.
                    node.TempY = sumY / count;
                }
                else
                {
                    node.TempY = y;
                }
            }
        }
    }
}
