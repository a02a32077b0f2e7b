/*
 * Builds the plan-tree node for a cursor statement, named after its statement type. When a cursor
 * plan is present, it passes the statement text to that plan. It then adds a cursor plan child if
 * a requested cursor type is specified, copies the plan's cost estimates onto the statement, and
 * builds the tooltip and icon. Without a cursor plan, no child, tooltip or icon is set.
 */
using System.Linq;
using System.Reflection;

namespace SelsaRen.ExecutionPlanModel.ViewModel
{
    public class StmtCursorViewModel : QueryPlanItemViewModel
    {
        public StmtCursorViewModel(StmtCursorType stmtCursor, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {
            Name = stmtCursor.StatementType;

            if (stmtCursor.CursorPlan != null)
            {
                stmtCursor.CursorPlan.StatementText = stmtCursor.StatementText;

                if (stmtCursor.CursorPlan.CursorRequestedTypeSpecified)
                    NextItems.Add(new CursorPlanViewModel(stmtCursor.CursorPlan, this, options));

                // Runs before the tooltip is built from stmtCursor, so the copied costs are
                // already on the statement when it is passed.
                CalculateEstimatedOp(stmtCursor);

                ToolTipViewModel = new ToolTipViewModel(stmtCursor, options.Mode);

                IconSource = Utils.Helper.DoGetImageSourceFromResource(Assembly.GetExecutingAssembly().GetName().Name,
                    "Resources/" + ToolTipViewModel.Icon);
            }
        }

        private void CalculateEstimatedOp(StmtCursorType stmtCursor)
        {
            stmtCursor.EstimatedTotalSubtreeCost = stmtCursor.CursorPlan.EstimatedTotalSubtreeCost;
            stmtCursor.EstimatedOpCost = stmtCursor.CursorPlan.EstimatedOpCost;
        }


        public override double Cost { get { return 0; } set { } }
        /// <summary>
        /// Sums the children's subtree costs, giving 0 when no cursor plan child was added;
        /// assignments are ignored.
        /// </summary>
        public override double SubtreeCost { get { return NextItems.Sum(n => n.SubtreeCost); } set { } }
        public override double CostIO { get { return 0; } }
        public override double CostCPU { get { return 0; } }
    }
}
