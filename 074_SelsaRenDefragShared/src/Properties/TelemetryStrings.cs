namespace SelsaRen.Defrag.Shared.Properties
{
    /// <summary>
    /// The names of the console's usage events, their categories and parameters sent to telemetry.
    /// </summary>
    public static class TelemetryStrings
    {
        public const string CategoryActivities = "Activities";
        public const string CategoryAlerts = "Alerts";
        public const string CategoryHome = "Home";
        public const string CategoryPolices = "Polices";
        public const string CategoryReports = "Reports";
        public const string ActivitesFilter = "ActivitesFilter";
        public const string ActivitiesAnalyze = "ActivitiesAnalyze";
        public const string ActivitiesContextAnalyze = "ActivitiesContextAnalyze";
        public const string ActivitiesContextFailed = "ActivitiesContextFailed";
        public const string ActivitiesContextManuallyInitialized = "ActivitiesContextManuallyInitialized";
        public const string ActivitiesContextPolicyInitialized = "ActivitiesContextPolicyInitialized";
        public const string ActivitiesContextRebuild = "ActivitiesContextRebuild";
        public const string ActivitiesContextRebuildOnline = "ActivitiesContextRebuildOnline";
        public const string ActivitiesContextReorganize = "ActivitiesContextReorganize";
        public const string ActivitiesContextSucceeded = "ActivitiesContextSucceeded";
        public const string ActivitiesContextWarning = "ActivitiesContextWarning";
        public const string ActivitiesDelete = "ActivitiesDelete";
        public const string ActivitiesExport = "ActivitiesExport";
        public const string ActivitiesExportType = "ActivitiesExportType";
        public const string ActivitiesFailed = "ActivitiesFailed";
        public const string ActivitiesManuallyInitialized = "ActivitiesManuallyInitialized";
        public const string ActivitiesPolicyInitialized = "ActivitiesPolicyInitialized";
        public const string ActivitiesRebuild = "ActivitiesRebuild";
        public const string ActivitiesRebuildOnline = "ActivitiesRebuildOnline";
        public const string ActivitiesReorganize = "ActivitiesReorganize";
        public const string ActivitiesSucceeded = "ActivitiesSucceeded";
        public const string ActivitiesWarning = "ActivitiesWarning";
        public const string AlertFilters = "AlertFilters";
        public const string ApplicationLoaded = "ApplicationLoaded";
        public const string CancelJob = "CancelJob";
        public const string DatabasesNumber = "DatabasesNumber";
        public const string DeepAnalyzeEnd = "DeepAnalyzeEnd";
        public const string DeepAnalyzeStart = "DeepAnalyzeStart";
        public const string DeleteDuplicate = "DeleteDuplicate";
        public const string FastAnalyzeEnd = "FastAnalyzeEnd";
        public const string FastAnalyzeStart = "FastAnalyzeStart";
        public const string FeatureAlertDelete = "FeatureAlertDelete";
        public const string FeatureAlertExportToCsv = "FeatureAlertExportToCsv";
        public const string FeatureAlertExportToHtml = "FeatureAlertExportToHtml";
        public const string FeatureAlertExportToXmlAsync = "FeatureAlertExportToXmlAsync";
        public const string FeatureReportExport = "FeatureReportExport";
        public const string FeatureReportServer = "FeatureReportServer";
        public const string FeatureReportServerObj = "FeatureReportServerObj";
        public const string FeatureReportStatistics = "FeatureReportStatistics";
        public const string FeatureReportTotal = "FeatureReportTotal";
        public const string FeatureServerAdd = "FeatureServerAdd";
        public const string FillFactor = "FillFactor";
        public const string FragmentationTab = "FragmentationTab";
        public const string FragmentedIndexesNumber = "FragmentedIndexesNumber";
        public const string IndexesNumber = "IndexesNumber";
        public const string PauseJob = "PauseJob";
        public const string PoliciesDelete = "PoliciesDelete";
        public const string PoliciesDisable = "PoliciesDisable";
        public const string PoliciesEnable = "PoliciesEnable";
        public const string PoliciesNumber = "PoliciesNumber";
        public const string PoliciesRun = "PoliciesRun";
        public const string PoliciesTemplate = "PoliciesTemplate";
        public const string RebuildOfflineEnd = "RebuildOfflineEnd";
        public const string RebuildOfflineStart = "RebuildOfflineStart";
        public const string RebuildOfflineWithFillFactorEnd = "RebuildOfflineWithFillFactorEnd";
        public const string RebuildOfflineWithFillFactorStart = "RebuildOfflineWithFillFactorStart";
        public const string RebuildOnlineEnd = "RebuildOnlineEnd";
        public const string RebuildOnlineStart = "RebuildOnlineStart";
        public const string RebuildOnlineWithFillFactorEnd = "RebuildOnlineWithFillFactorEnd";
        public const string RebuildOnlineWithFillFactorStart = "RebuildOnlineWithFillFactorStart";
        public const string ReorganizeEnd = "ReorganizeEnd";
        public const string ReorganizeStart = "ReorganizeStart";
        public const string ReportFilters = "ReportFilters";
        public const string ResumeJob = "ResumeJob";
        public const string ScanModeDetailed = "ScanModeDetailed";
        public const string ScanModeLimited = "ScanModeLimited";
        public const string ScanModeSampled = "ScanModeSampled";
        public const string ServersNumber = "ServersNumber";
    }
}
