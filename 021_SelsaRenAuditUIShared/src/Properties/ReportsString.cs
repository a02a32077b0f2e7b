namespace SelsaRen.Audit.UI.Shared.Properties
{
    /// <summary>
    /// The reports screen's strings: the keys only, their texts are not among the files (empty).
    /// </summary>
    public static class ReportsString
    {
        public static string DefaultReportCannotBeOverwritten => string.Empty;
        public static string DefaultReportCannotBeSaved => string.Empty;
        public static string DefaultReportName => string.Empty;
        public static string DuplicatedReportName => string.Empty;
        public static string EventSource => string.Empty;
        public static string ExportFailed => string.Empty;
        public static string ExportToDocumentCannotOpenDoc => string.Empty;
        public static string ExportToDocumentQuestionToOpenDoc => string.Empty;
        public static string ExportToDocumentStartExporting => string.Empty;
        public static string Filter => string.Empty;
        public static string GenerateCsv => string.Empty;
        public static string GenerateExcel => string.Empty;
        public static string GeneratePdf => string.Empty;
        public static string GenerateWord => string.Empty;
        public static string ImportExportDefaultExtension => string.Empty;
        public static string ImportExportFilter => string.Empty;
        public static string ImportFailed => string.Empty;
        public static string ImportReport => string.Empty;
        public static string InternalOperations => string.Empty;
        public static string NoEventsFound => string.Empty;
        public static string NoSavedReportsMessage => string.Empty;
        public static string PreviewGridInitMessage => string.Empty;
        public static string ReportNameCantBeEmpty => string.Empty;
        public static string ReportRemove => string.Empty;
        public static string ReportSettingsNotSaved => string.Empty;
        public static string SaveExportedReportAs => string.Empty;
        public static string SomeFilterExpressionsDontHaveAValue => string.Empty;
    }

    /// <summary>The categories of the report templates, named after their keys.</summary>
    public static class ReportsCategories
    {
        public const string General = "General";
        public const string Compliance = "Compliance";
        public const string ChangeAndActivityAuditing = "Change and activity auditing";
        public const string Security = "Security";
        public const string AuditingOverview = "Auditing overview";
    }
}
