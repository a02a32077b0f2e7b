namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// Settings a plan view model is built with.
    /// </summary>
    public class ExecutionPlanOptions
    {
        public ExecutionPlanMode Mode { get; set; }
    }
}
