namespace SelsaRen.Audit.Reports.Shared.Properties
{
    /// <summary>
    /// The report templates (exported report definitions) that 021's reports screen offers: the
    /// template files are not among the files, so each is empty and the screen logs it as unreadable.
    /// </summary>
    public static class ReportTemplates
    {
        public static string CFR11 => string.Empty;
        public static string HIPAA => string.Empty;
        public static string PCI => string.Empty;
        public static string SOX => string.Empty;
        public static string access_history => string.Empty;
        public static string audit_integrity_checks => string.Empty;
        public static string audit_settings_history => string.Empty;
        public static string backup_and_dbcc_activities => string.Empty;
        public static string basel_2 => string.Empty;
        public static string complete_audit_trail => string.Empty;
        public static string ddl_history => string.Empty;
        public static string dml_history => string.Empty;
        public static string ferpa => string.Empty;
        public static string glba => string.Empty;
        public static string logon_activity_history => string.Empty;
        public static string permission_changes => string.Empty;
        public static string security_configuration_history => string.Empty;
        public static string unauthorized_access => string.Empty;
    }
}
