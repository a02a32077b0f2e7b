namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The reports, archiving and instance manager screens' texts (the .resx is missing), worded from their names.
    /// </summary>
    internal static partial class GuiStrings
    {
        internal static string ErrorLoadingReports { get { return "Error loading reports: "; } }
        internal static string ErrorLoadingData { get { return "Error loading data: "; } }
        internal static string LoadingLookups { get { return "Loading lookups..."; } }
        internal static string LoadingCustomReports { get { return "Loading custom reports..."; } }
        internal static string LoadingUserOptions { get { return "Loading user options..."; } }
        internal static string LoadingDataSources { get { return "Loading data sources..."; } }
        internal static string LoadingReportData { get { return "Loading report data..."; } }
        internal static string SavingUserOptions { get { return "Saving user options..."; } }
        internal static string SavingReport { get { return "Saving report..."; } }
        internal static string DeletingReport { get { return "Deleting report..."; } }
        internal static string ReportNameCantBeEmpty { get { return "The report name can't be empty."; } }
        internal static string SomeFilterExpressionsDontHaveAValue { get { return "Some filter expressions don't have a value."; } }
        internal static string ErrorGeneratingReport { get { return "Error generating report: "; } }
        internal static string ErrorGeneratingReport2 { get { return "Error generating report"; } }
        internal static string SaveExportedReportAs { get { return "Save exported report as"; } }
        internal static string GeneratePDF { get { return "Generate PDF"; } }
        internal static string GenerateDOC { get { return "Generate DOC"; } }
        internal static string GenerateXLS { get { return "Generate XLS"; } }
        internal static string GenerateCSV { get { return "Generate CSV"; } }
        internal static string EditDisplayedColumns { get { return "Edit displayed columns"; } }
        internal static string ExportingReport { get { return "Exporting report..."; } }
        internal static string ReportExportedTo { get { return "Report exported to {0}"; } }
        internal static string UnknownColumn { get { return "Unknown column: "; } }
        internal static string SelectAtLeastOneInstanceToAdd { get { return "Select at least one instance to add."; } }
        internal static string ClusterInstancesMustBeAddedOnAllNodes { get { return "The instances of cluster {0} must be added on all its nodes."; } }
        internal static string InstallOnAllClusterNodesFirst { get { return "Install on all the nodes of cluster {0} first."; } }
        internal static string LicenseLimitReached { get { return "The licensed number of audited instances has been reached."; } }
        internal static string Loading { get { return "{0} (Loading...)"; } }
        internal static string InstanceAuditedSuffix { get { return "{0} (audited)"; } }
        internal static string ArchivingSuccessfullyCompleted { get { return "Archiving successfully completed."; } }
        internal static string ArchivingFailedToCompletePleaseSeeErrorLogErrorMessage { get { return "Archiving failed to complete. Please see the error log. Error message: {0}"; } }
    }
}
