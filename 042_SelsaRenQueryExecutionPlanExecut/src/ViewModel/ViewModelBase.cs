using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    /// <summary>
    /// Base of the plan model's bindable objects.
    /// </summary>
    public class ViewModelBase : AbstractModelBase
    {
    }
}
