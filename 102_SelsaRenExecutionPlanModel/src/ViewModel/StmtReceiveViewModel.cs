/*
 * Builds the plan-tree node for a receive statement, named after its statement type, with one
 * operator child per usable receive plan. Its own costs are zero, and its subtree cost sums its
 * children's.
 */
using System.Linq;
using System.Reflection;

namespace SelsaRen.ExecutionPlanModel.ViewModel
{
    public class StmtReceiveViewModel : QueryPlanItemViewModel
    {
        public StmtReceiveViewModel(StmtReceiveType stmtReceive, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {
            Name = stmtReceive.StatementType;

            if (stmtReceive.ReceivePlan != null)
            {
                // Skips receive plans that lack a query plan or a root operator, so a statement
                // with none gets no children and a subtree cost of 0.
                foreach (var receivePlan in stmtReceive.ReceivePlan.Where(r => r.QueryPlan != null && r.QueryPlan.RelOp != null))
                {
                    NextItems.Add(new RelOpViewModel(receivePlan.QueryPlan.RelOp, this, options));
                }
            }

            this.ToolTipViewModel = new ToolTipViewModel(stmtReceive, options.Mode);

            this.IconSource = Utils.Helper.DoGetImageSourceFromResource(Assembly.GetExecutingAssembly().GetName().Name, "Resources/" + this.ToolTipViewModel.Icon);
        }


        public override double Cost { get { return 0; } set { } }
        public override double SubtreeCost { get { return NextItems.Sum(n => n.SubtreeCost); } set { } }
        public override double CostIO { get { return 0; } }
        public override double CostCPU { get { return 0; } }
    }
}
