/*
 * Builds the plan-tree node for a simple statement, named after its statement type. It keeps the
 * statement itself and adds a single operator child when the statement has a query plan. After the
 * child is added, it writes the resulting subtree cost back onto the statement with an operator
 * cost of 0, then builds the tooltip and icon from the statement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelsaRen.ExecutionPlanModel.Utils;

namespace SelsaRen.ExecutionPlanModel.ViewModel
{
    public class StmtSimpleViewModel : QueryPlanItemViewModel
    {
        public StmtSimpleViewModel(StmtSimpleType stmtSimple, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {
            this.Name = stmtSimple.StatementType;
            this.StmtSimple = stmtSimple;

            if (stmtSimple.QueryPlan != null)
            {
                NextItems.Add(new RelOpViewModel(stmtSimple.QueryPlan.RelOp, this, options));
            }

            var tmpList = new List<FunctionType>();

            if (stmtSimple.UDF != null)
                tmpList.AddRange(stmtSimple.UDF);

            if (stmtSimple.StoredProc != null)
                tmpList.Add(stmtSimple.StoredProc);

            if (tmpList.Count > 0)
            {
                var tmp = Root.FirstChild;
            }

            // Must come after the child is added, because SubtreeCost sums NextItems. A child with
            // subtree cost 0.25 gives EstimatedTotalSubtreeCost 0.25, whereas calling it earlier
            // would write 0.
            CalculateEstimatedOp(stmtSimple);

            this.ToolTipViewModel = new ToolTipViewModel(stmtSimple, options.Mode);

            this.IconSource = Utils.Helper.DoGetImageSourceFromResource(Assembly.GetExecutingAssembly().GetName().Name, "Resources/" + this.ToolTipViewModel.Icon);

        }

        private void CalculateEstimatedOp(StmtSimpleType stmtSimple)
        {
            stmtSimple.EstimatedTotalSubtreeCost = SubtreeCost;
            stmtSimple.EstimatedOpCost = 0;
        }


        public StmtSimpleType StmtSimple { get; set; }

        public override double Cost { get { return 0; } set { } }
        public override double SubtreeCost { get { return NextItems.Sum(n => n.SubtreeCost); } set { } }
        public override double CostIO { get { return 0; } }
        public override double CostCPU { get { return 0; } }
    }
}
