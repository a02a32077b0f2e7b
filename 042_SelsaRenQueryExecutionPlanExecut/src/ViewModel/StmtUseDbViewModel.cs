/*
 * Wraps a StmtUseDbType statement as a leaf view-model node. It names the node after the statement
 * type, builds the tooltip and icon, and adds no children.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Providers;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    public class StmtUseDbViewModel : QueryPlanItemViewModel
    {
        public StmtUseDbViewModel(StmtUseDbType stmtReceive, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {
            Name = stmtReceive.StatementType;
            ToolTipViewModel = new ToolTipViewModel(stmtReceive, options.Mode);
            IconName =  ToolTipViewModel.Icon;
            TooltipCatchAll = Configuration.Configuration.INSTANCE.TooltipCatchAllIteratorName;
        }

        #region Properties

        /// <summary>
        /// Every cost is fixed at 0 and the setters discard values, so this node adds nothing when
        /// a parent sums its children's SubtreeCost.
        /// </summary>
        public override double Cost { get { return 0; } set { } }
              
        public override double CostCPU { get { return 0; } }
        public override double CostIO { get { return 0; } }
        public override double SubtreeCost { get { return 0; } set { } }

        #endregion
    }
}
