namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// A user's report options: how dates are shown, whether text filters match case, and the quick export format.
    /// Stored for each user in the repository as XML (the report user options messages carry it).
    /// </summary>
    public class UserOptionsData
    {
        public string DateTimeFormatString { get; set; }
        public bool ShowTimeAsUtc { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        public string QuickExportFormat { get; set; }
    }
}
