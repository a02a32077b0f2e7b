namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// How a plan is obtained: estimated, actual (with or without statements or live data), live, or
    /// only previewed.
    /// </summary>
    public enum ExecutionPlanMode
    {
        Estimated,
        Actual,
        ActualWithStatements,
        ActualWithLiveData,
        Live,
        PreviewMode,
    }
}
