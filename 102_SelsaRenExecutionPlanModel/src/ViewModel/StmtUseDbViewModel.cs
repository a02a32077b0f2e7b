/*
 * Builds a leaf node for a use-database statement, named after its statement type, with a tooltip
 * and icon but no children.
 */
using System.Reflection;

namespace SelsaRen.ExecutionPlanModel.ViewModel
{
    public class StmtUseDbViewModel : QueryPlanItemViewModel
    {
        public StmtUseDbViewModel(StmtUseDbType stmtReceive, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {
            Name = stmtReceive.StatementType;
            this.ToolTipViewModel = new ToolTipViewModel(stmtReceive, options.Mode);
            this.IconSource = Utils.Helper.DoGetImageSourceFromResource(Assembly.GetExecutingAssembly().GetName().Name, "Resources/" + this.ToolTipViewModel.Icon);

        }


        public override double Cost { get { return 0; } set { } }
        /// <summary>
        /// With no children, every cost including the subtree cost is 0, and assignments are
        /// ignored.
        /// </summary>
        public override double SubtreeCost { get { return 0; } set { } }
        public override double CostIO { get { return 0; } }
        public override double CostCPU { get { return 0; } }
    }
}
