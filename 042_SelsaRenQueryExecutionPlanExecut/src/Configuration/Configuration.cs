namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration
{
    /// <summary>
    /// Plan viewer settings: the icons shown for operators that have no icon of their own (named as in
    /// the older copy of this class, part 102).
    /// </summary>
    public class Configuration
    {
        public static Configuration INSTANCE { get; } = new Configuration();

        public string TooltipCatchAllCursorName { get; set; } = "Cursor_catch_all.png";

        public string TooltipCatchAllLanguageName { get; set; } = "Language_construct_catch_all.png";

        public string TooltipCatchAllIteratorName { get; set; } = "Iterator_catch_all.png";
    }
}
