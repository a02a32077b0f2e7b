using System.Linq;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Providers;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    /// <summary>
    /// One operator of a plan, with the operators that feed it.
    /// </summary>
    public class RelOpViewModel : QueryPlanItemViewModel
    {
        private double cost;

        public RelOpViewModel(RelOpType relOp, QueryPlanItemViewModel parent, ExecutionPlanOptions options)
            : base(parent, options)
        {
            RelOp = relOp;
            Name = GetShowplanName(relOp.PhysicalOp);
            LogicalOperationName = GetShowplanName(relOp.LogicalOp);

            foreach (RelOpType child in relOp.Children.Where(c => c != null))
            {
                NextItems.Add(new RelOpViewModel(child, this, options));
            }

            ToolTipViewModel = new ToolTipViewModel(relOp, options.Mode);
            IconName = ToolTipViewModel.Icon;
            TooltipCatchAll = Configuration.Configuration.INSTANCE.TooltipCatchAllIteratorName;
        }

        public RelOpType RelOp { get; private set; }

        public string LogicalOperationName { get; private set; }

        public override int? NodeId => RelOp.NodeId;

        public double EstimatedNumberOfRows => RelOp.EstimateRows;

        /// <summary>
        /// Cost of this operator alone, as the plan gives it.
        /// </summary>
        public double OperatorCost => RelOp.EstimatedOpCost;

        public override double Cost
        {
            get { return cost; }
            set
            {
                cost = value;
                OnPropertyChanged("Cost");
            }
        }

        public override double CostCPU => RelOp.EstimateCPU;

        public override double CostIO => RelOp.EstimateIO;

        public override double SubtreeCost
        {
            get { return RelOp.EstimatedTotalSubtreeCost; }
            set { RelOp.EstimatedTotalSubtreeCost = value; }
        }

        public override bool HasWarnings => RelOp.Warnings != null;

        private static string GetShowplanName<T>(T value)
        {
            var field = typeof(T).GetField(value.ToString());
            var xmlEnum = field?.GetCustomAttributes(typeof(XmlEnumAttribute), false).OfType<XmlEnumAttribute>().FirstOrDefault();
            return xmlEnum?.Name ?? value.ToString();
        }
    }
}
