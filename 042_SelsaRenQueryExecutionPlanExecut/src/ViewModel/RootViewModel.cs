using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    /// <summary>
    /// Top of a plan tree: it holds the statement item and has no cost of its own.
    /// </summary>
    public class RootViewModel : QueryPlanItemViewModel
    {
        public RootViewModel(ExecutionPlanOptions options)
            : base(null, options)
        {
        }

        public override double Cost { get { return 0; } set { } }

        public override double CostCPU => 0;

        public override double CostIO => 0;

        public override double SubtreeCost
        {
            get { return NextItems.Sum(n => n.SubtreeCost); }
            set { }
        }
    }
}
