namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration
{
    /// <summary>
    /// Plan viewer settings: the icons shown for operators that have no icon of their own.
    /// </summary>
    public class Configuration
    {
        public static Configuration INSTANCE { get; } = new Configuration();

        public string TooltipCatchAllCursorName { get; set; } = "Cursor Catchall";

        public string TooltipCatchAllLanguageName { get; set; } = "Language Construct Catchall";

        public string TooltipCatchAllIteratorName { get; set; } = "Iterator Catchall";
    }
}
