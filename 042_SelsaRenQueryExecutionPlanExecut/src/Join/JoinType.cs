namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Join
{
    /// <summary>
    /// Kind of a join between two tables of a plan.
    /// </summary>
    public enum JoinType
    {
        Inner_Join,
        Cross_Join,
        Full_Join,
        Left_Join,
        Right_Join
    }
}
