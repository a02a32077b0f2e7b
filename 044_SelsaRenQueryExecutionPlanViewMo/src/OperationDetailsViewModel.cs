using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Operation details for UI panel binding
    /// </summary>
    public class OperationDetailsViewModel
    {
        /// <summary>
        /// Indicate operation detail type
        /// </summary>
        public bool? IconSource { get; set; }

        /// <summary>
        /// Operation detail name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Operation detail value
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// List of children for this operation
        /// </summary>
        public ImpObservableCollection<OperationDetailsViewModel> Children { get; set; } =
            new ImpObservableCollection<OperationDetailsViewModel>();
    }
}
