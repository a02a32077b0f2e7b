using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using SelsaRen.QueryExecutionPlan.ViewModel.Layout.LayoutProviders;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout {
    /// <summary>
    /// Includes methods for laying out the nodes
    /// </summary>
    public class ExecutionPlanLayoutProvider {
        const string ACTUAL_ROWS = "ActualRows";

        /// <summary>
        /// Used to scale the nodes that found between RelOps
        /// </summary>
        static int STREATCH_FLATTEN_SCALE = 100;

        /// <summary>
        /// List of nodes and its fathers that have 0 rows
        /// </summary>
        static List<NodeViewModel> m_nodesHaveZeroRows = new List<NodeViewModel>();

        /// <summary>
        /// List of nodes that has low cost
        /// </summary>
        static List<NodeViewModel> m_nodesHasLowCost = new List<NodeViewModel>();

        /// <summary>
        /// Layout nodes
        /// </summary>
        public static void LayoutNodes(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> impObservableCollection,
            StatmentViewModel statementVeiewModel, double rotationDegree, NotifyCollectionChangedEventArgs args = null) {

            // A mode with no case falls through without moving any node, and rotation is then
            // applied to the TempX/VTempX values left from earlier.
            switch (statementVeiewModel.HistoryViewModel.SelectedMode) {
                case ModeEnum.Alt1:
                    {
                        Alt1LayoutProvider.LayoutNodes(impObservableCollection, 0, 0, args);
                        break;
                    }
                case ModeEnum.Bus:
                    {
                        BusLayoutProvider.LayoutNodes(impObservableCollection, 0, 0, args);
                        break;
                    }
                case ModeEnum.Centered:
                    {
                        CenteredLayoutProvider.LayoutNodes(impObservableCollection, 0, 0, args);
                        break;
                    }
                case ModeEnum.Flipped:
                    {
                        FlippedLayoutProvider.LayoutNodes(impObservableCollection, 0, 0, args);
                        break;
                    }
                case ModeEnum.Normal:
                    {
                        NormalLayoutProvider.LayoutNodes(impObservableCollection, 0, 0, args);
                        break;
                    }
            }

            // Runs after the provider so that the freshly computed temporary coordinates are
            // copied into X and Y.
            RotateToAngle(impObservableCollection, statementVeiewModel, rotationDegree);
        }

        /// <summary>
        /// Determines the rotation of the graph based on rotaion checkbox setting
        /// </summary>
        /// <param name="rotationDegree"></param>
        public static void RotateToAngle(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> impObservableCollection, StatmentViewModel statementVeiewModel, double rotationDegree) {
            // Starting at 0 means the mirror edge is never left of the origin, even when every
            // coordinate is negative.
            double Max_X = 0;
            double Max_Y = 0;
            foreach (NodeViewModel n in impObservableCollection) {
                // Horizontal angles read TempX/TempY and vertical angles read VTempX/VTempY, so
                // the maxima must come from the same pair that the second loop uses.
                if (rotationDegree == 0 || rotationDegree == 180) {
                    Max_X = Math.Max(n.TempX, Max_X);
                    Max_Y = Math.Max(n.TempY, Max_Y);
                }
                else {
                    Max_X = Math.Max(n.VTempX, Max_X);
                    Max_Y = Math.Max(n.VTempY, Max_Y);
                }
            }

            foreach (NodeViewModel n in impObservableCollection) {
                if (rotationDegree == 0) {
                    n.X = n.TempX;
                    n.Y = n.TempY;
                }
                else if (rotationDegree == 90) {
                    n.X = n.VTempY;
                    n.Y = n.VTempX;
                }
                else if (rotationDegree == 180) {
                    // Mirrors the horizontal layout so the rightmost node ends up at X=0.
                    n.X = Max_X - n.TempX;
                    n.Y = n.TempY;
                }
                else if (rotationDegree == 270) {
                    n.X = n.VTempY;
                    // Subtracts from Max_X, the largest VTempX, so the vertical layout is mirrored
                    // along Y. Any angle other than 0, 90, 180 or 270 leaves X and Y unchanged.
                    n.Y = Max_X - n.VTempX;
                }
            }
        }

        /// <summary>
        /// Stretches and flattens the nodes by replacing the old factors with the new ones.
        /// </summary>
        public static void StreachFlaterNodes(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodesList,
            StatmentViewModel statementVeiewModel, double sOld, double sNew, double fOld, double fNew) {
            // Start from MinValue so negative coordinates are still found. On an empty list the
            // loops do nothing and no node is touched.
            double max_X = Double.MinValue;
            double max_Y = Double.MinValue;
            //Find max x and y among nodes of plan
            foreach (NodeViewModel n in nodesList) {
                if (n.X > max_X) {
                    max_X = n.X;
                }

                if (n.Y > max_Y) {
                    max_Y = n.Y;
                }
            }

            //Resize X and Y for each node
            foreach (NodeViewModel n in nodesList) {
                // Removes the share of the old stretch factor this node received in proportion to
                // its distance from the far edge, clamped so the offset never goes negative.
                // Example: X=400, max_X=400, sOld=1 gives xw=300, and with sNew=2 the new X is
                // 300+200=500.
                double rx = max_X == 0 ? 0 : n.X / max_X;
                double ry = max_Y == 0 ? 0 : n.Y / max_Y;
                double xw = Math.Max(0, (n.X - (STREATCH_FLATTEN_SCALE * sOld) * rx));
                double yw = Math.Max(0, (n.Y - (STREATCH_FLATTEN_SCALE * fOld) * ry));
                // A node at 0 stays at 0 and the farthest node moves by the full 100 times the
                // factor change, so the plan grows or shrinks evenly from its origin. If every
                // node sits at X=0 (or Y=0), max is 0 and the nodes stay on that axis.
                n.X = xw + STREATCH_FLATTEN_SCALE * sNew * rx;
                n.Y = yw + STREATCH_FLATTEN_SCALE * fNew * ry;
            }
        }

        /// <summary>
        /// Find the node with  low cost
        /// </summary>
        /// <param name="nodes"></param>
        public static void HideLow(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodes, int mediumThresholdMin) {
            //Clear the list of nodes that have low cost
            m_nodesHasLowCost.Clear();

            //Get all leaf nodes that have low cost
            var leaveNodes = nodes.Where(n =>
            {
                if (n.InputConnectors.Count == 0) {
                    QueryPlanItemViewModel qpiLeaveNode;
                    if ((qpiLeaveNode = n.BaseStmt as QueryPlanItemViewModel) != null)
                    {
                        // Cost is a fraction, so it is multiplied by 100 to compare with the
                        // percentage threshold. Example: cost 0.03 gives 3, which is hidden when
                        // the threshold is 5.
                        return (qpiLeaveNode).Cost * 100 < mediumThresholdMin;
                    }

                }
                return false;
            }).ToList();

            //Add leaves to list
            m_nodesHasLowCost.AddRange(leaveNodes);

            //call function FindLowCostNode
            foreach (var leaf in leaveNodes) {
                FindLowCostNode(leaf, nodes, mediumThresholdMin);
            }

            // The list is static and cleared on each call, so calls from different plans must not
            // overlap.
            foreach (var node in m_nodesHasLowCost) {
                if (node.BaseStmt.IsVisible) {
                    node.BaseStmt.IsVisible = false;
                }

                foreach (var connector in node.OutputConnectors) {
                    foreach (var connect in connector.AttachedConnections) {
                        if (connect is EexPlanConnectionViewModel connection && connection.Connection.IsVisible) {
                            connection.Connection.IsVisible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find the branch that we have lowercost between certin value
        /// </summary>
        /// <param name="node">Node we want to find its low cost</param>
        /// <param name="nodes">List of Nodes</param>
        /// <param name="mediumThresholdMin">mediumThresholdMin as input from UI</param>
        static void FindLowCostNode(NodeViewModel node, SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodes, int mediumThresholdMin) {
            if ((node.BaseStmt as QueryPlanItemViewModel) is
                {} baseStmt) {
                // The parent is the first node whose NextItems holds this statement. Each search
                // scans the whole list, so walking up a chain costs quadratic time.
                var fatherNode = nodes.FirstOrDefault(n => (n.BaseStmt as QueryPlanItemViewModel)?.NextItems.Contains(baseStmt)==true);

                if (fatherNode?.BaseStmt as QueryPlanItemViewModel is
                    { } fatherStmt) {
                    // The walk stops at the first parent that is expensive itself or has any
                    // expensive child, so only whole branches below the threshold get hidden.
                    if (fatherStmt.Cost * 100 >= mediumThresholdMin) {
                        return;
                    }

                    if (fatherStmt.AllChildren.Any(i => i.Cost * 100 >= mediumThresholdMin)) {
                        return;
                    }

                    // A parent reached from several low-cost leaves can be added more than once.
                    // Hiding it twice changes nothing.
                    m_nodesHasLowCost.Add(fatherNode);

                    FindLowCostNode(fatherNode, nodes, mediumThresholdMin);
                }
            }
        }

        /// <summary>
        /// Shade the node with zero rows in actual execution plan
        /// </summary>
        /// <param name="nodes">List of Nodes</param>
        public static void Dim(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodes) {
            //Clear the list of nodes that have 0 rows in actual execution plan
            m_nodesHaveZeroRows.Clear();

            //Get all node with zero rows
            var leaveNodes = nodes.Where(n => {
                // Only leaves whose ActualRows is stored as a ulong equal to 0 count. A missing
                // property or one of another type leaves the node unshaded.
                return n.InputConnectors.Count == 0 &&
                        n.Properties.Any(p =>
                        p.Name.Equals(ACTUAL_ROWS, StringComparison.OrdinalIgnoreCase)
                        && p.Value is ulong && (ulong)p.Value == 0);
            }).ToList();

            //Add all nodes have zero rows and its father in actual rows to list
            m_nodesHaveZeroRows.AddRange(leaveNodes);

            //call function FindDimNodes
            foreach (var leaf in leaveNodes) {
                FindDimNodes(leaf, nodes);
            }

            foreach (var node in m_nodesHaveZeroRows) {
                if (!node.BaseStmt.IsShaded) {
                    node.BaseStmt.IsShaded = true;
                }

                foreach (var connector in node.OutputConnectors) {
                    foreach (var connect in connector.AttachedConnections) {
                        if (connect is EexPlanConnectionViewModel connection && !connection.Connection.IsShaded) {
                            connection.Connection.IsShaded = true;
                        }
                    }
                }
            }
        }

        static void FindDimNodes(NodeViewModel node, SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodes) {
            if (node.BaseStmt as QueryPlanItemViewModel is
                { } baseStmt) {
                var fatherNode = nodes.FirstOrDefault(n => (n.BaseStmt as QueryPlanItemViewModel)?.NextItems.Contains(baseStmt) == true);

                if (fatherNode?.BaseStmt as QueryPlanItemViewModel is
                    { } fatherStmt) {
                    // A parent with a nonzero row count stops the upward walk, so shading never
                    // climbs above an operator that produced rows.
                    if (fatherStmt.Properties.Any(p =>
                        p.Name.Equals(ACTUAL_ROWS, StringComparison.OrdinalIgnoreCase)
                        && p.Value is ulong && (ulong)p.Value != 0)) {
                        return;
                    }

                    // A parent is shaded only if none of its children returned rows.
                    if (fatherStmt.AllChildren.Any(i => i.Properties.Any(p =>
                        p.Name.Equals(ACTUAL_ROWS, StringComparison.OrdinalIgnoreCase)
                        && p.Value is ulong && (ulong)p.Value != 0))) {
                        return;
                    }

                    m_nodesHaveZeroRows.Add(fatherNode);

                    FindDimNodes(fatherNode, nodes);
                }
            }
        }

        /// <summary>
        /// Shows all Hidden Nodes
        /// </summary>
        /// <param name="nodes">List of nodes</param>
        public static void ShowAllNode(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodes) {

            foreach (var node in nodes) {
                // The checks before each write skip setting a value that is already correct.
                if (!node.BaseStmt.IsVisible) {
                    node.BaseStmt.IsVisible = true;
                }

                foreach (var connector in node.OutputConnectors) {
                    foreach (var connect in connector.AttachedConnections) {
                        if (connect is EexPlanConnectionViewModel connection && !connection.Connection.IsVisible) {
                            connection.Connection.IsVisible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets IsShaded of all nodes and their connections
        /// </summary>
        /// <param name="nodes"></param>
        public static void ResetIsShaded(SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils.ImpObservableCollection<NodeViewModel> nodes) {

            foreach (var node in nodes) {
                if (node.BaseStmt.IsShaded) {
                    node.BaseStmt.IsShaded = false;
                }

                foreach (var connector in node.OutputConnectors) {
                    foreach (var connect in connector.AttachedConnections) {
                        if (connect is EexPlanConnectionViewModel connection && connection.Connection.IsShaded) {
                            connection.Connection.IsShaded = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Configure all color scaling parameters based on value from the color scaling configuration tool window 
        /// </summary>
        /// <param name="historyView"></param>
        public static void SaveColorScalingOptions(HistoryViewModel historyView) {
            // Statements without a plan control are skipped. Every node of every remaining plan
            // gets the same thresholds.
            foreach (var item in historyView.StatmentsViewModel.Where(h => h.QueryPlanUserControlVM != null)) {
                foreach (var node in item.QueryPlanUserControlVM.ExecutionPlan.Nodes) {
                    if (node.BaseStmt as QueryPlanItemViewModel is
                        { } baseStmt) {
                        baseStmt.LocalColorScalingOptionsChanged(
                            historyView.MediumCostEnabled, historyView.MediumThresholdMin, historyView.MediumThresholdMax,
                            historyView.HighCostEnabled, historyView.HighThresholdMin, historyView.HighThresholdMax
                            );
                    }
                }
            }
        }
    }
}
