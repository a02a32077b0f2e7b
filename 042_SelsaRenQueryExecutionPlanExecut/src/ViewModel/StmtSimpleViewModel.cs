/*
 * Wraps a simple statement from the plan model as a view-model node. It names the node after the
 * statement type and adds a relational-operator child when the statement has a query plan. It then
 * writes the derived subtree cost back into the statement and builds the tooltip and icon. The
 * statement has no operator cost of its own, so its subtree cost comes only from its children.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Providers;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    public class StmtSimpleViewModel : QueryPlanItemViewModel
    {
        public StmtSimpleViewModel(StmtSimpleType stmtSimple, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {          
            Name = stmtSimple.StatementType;
            StmtSimple = stmtSimple;
            if (stmtSimple.QueryPlan != null)
            {
                // The child must be added before CalculateEstimatedOp runs, because SubtreeCost
                // sums NextItems and would otherwise read 0.
                NextItems.Add(new RelOpViewModel(stmtSimple.QueryPlan.RelOp, this, options));
            }

            CalculateEstimatedOp(stmtSimple);
            ToolTipViewModel = new ToolTipViewModel(stmtSimple, options.Mode);
            IconName =  ToolTipViewModel.Icon;
            TooltipCatchAll = Configuration.Configuration.INSTANCE.TooltipCatchAllIteratorName;
        }

        #region Properties

        /// <summary>
        /// A statement carries no operator cost of its own, and any value assigned here is
        /// discarded.
        /// </summary>
        public override double Cost { get { return 0; } set { } }
        
        public override bool HasWarnings
        {
            get
            {
                var warnings = StmtSimple?.QueryPlan?.Warnings;
                // Items may be null while one of the Specified flags is still set.
                return warnings != null && ((warnings.Items != null && warnings.Items.Length > 0) || warnings.FullUpdateForOnlineIndexBuildSpecified 
                    || warnings.NoJoinPredicateSpecified || warnings.UnmatchedIndexesSpecified || warnings.SpatialGuessSpecified);
            }
        }

        public override double CostCPU { get { return 0; } }
        public override double CostIO { get { return 0; } }
        public StmtSimpleType StmtSimple { get; set; }

        public override double SubtreeCost
        {
            // Recomputed on every read from the children: an empty NextItems gives 0, and a single
            // RelOp child with subtree cost 3.2 gives 3.2.
            get => NextItems.Sum(n => n.SubtreeCost);
            set
            {
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called before the tooltip is built from the same statement object, so the tooltip
        /// receives the summed subtree cost and a zero operator cost.
        /// </summary>
        private void CalculateEstimatedOp(StmtSimpleType stmtSimple)
        {
            stmtSimple.EstimatedTotalSubtreeCost = SubtreeCost;
            stmtSimple.EstimatedOpCost = 0;
        }

        #endregion
    }
}
