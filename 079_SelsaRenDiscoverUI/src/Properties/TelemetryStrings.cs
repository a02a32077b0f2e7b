namespace SelsaRen.Discover.UI.Properties
{
    /// <summary>
    /// The names of the usage events and their parameters sent to telemetry.
    /// </summary>
    internal static class TelemetryStrings
    {
        public const string CategoryHome = "Home";
        public const string CategorySchedules = "Schedules";
        public const string CategoryStatistics = "Statistics";
        public const string StatusBarInfo = "StatusBarInfo";
        public const string NumOfServers = "NumOfServers";
        public const string NumOfSchedules = "NumOfSchedules";
        public const string NumSSAS = "NumSSAS";
        public const string NumSSIS = "NumSSIS";
        public const string NumSSRS = "NumSSRS";
        public const string ScheduleRun = "ScheduleRun";
        public const string ActivitiesExport = "Export";
        public const string ActivitiesExportType = "ExportType";
    }
}
