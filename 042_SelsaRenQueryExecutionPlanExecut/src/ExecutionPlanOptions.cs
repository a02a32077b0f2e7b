namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// Settings a plan view model is built with.
    /// </summary>
    public class ExecutionPlanOptions
    {
        public ExecutionPlanMode Mode { get; set; }

        /// <summary>
        /// Whether the plan follows a running query.
        /// </summary>
        public bool IsLive => Mode == ExecutionPlanMode.ActualWithLiveData || Mode == ExecutionPlanMode.Live;

        /// <summary>
        /// The arrow thickness scale chosen for the document's plans.
        /// </summary>
        public int ThicknessFactorIndex { get; set; }

        /// <summary>
        /// The cost scale chosen for the document's plans.
        /// </summary>
        public int CostFactorIndex { get; set; }
    }
}
