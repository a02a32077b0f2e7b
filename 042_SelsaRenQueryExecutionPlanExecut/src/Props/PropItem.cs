namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props
{
    /// <summary>
    /// One property of a plan operator: its name, value and the caption shown for it.
    /// </summary>
    public class PropItem
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public string Display { get; set; }
    }
}
