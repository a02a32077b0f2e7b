// The console's resources, held in code rather than in a resource file: strings in plain wording, images as blank
// placeholders of the size used.
namespace SelsaRen.Manage.UI.Properties
{
    internal static class Resources
    {
        public static string AuthorDefault => "Author";
        public static string CompanyDefault => "Company";
        public static string LinkDefault => "https://";
        public static string TextDefault => "Text";
        public static string NoMyDefaults => "No defaults of your own are saved yet.";
        public static string NoNeedUpdate => "The SQL Server version list is up to date.";
        public static string NotPossibleToVerify => "It was not possible to check for a newer SQL Server version list.";
        public static string UpdateComplete => "The SQL Server version list is updated.";
        public static string EmailSubjectScheduleScanStarted => "Email subject schedule scan started.";
        public static string EmailBodyScheduleScanStarted => "Email body schedule scan started: {0}, {1}";
        public static string EmailSubjectScheduleScanFinished => "Email subject schedule scan finished.";
        public static string EmailBodyScheduleScanFinished => "Email body schedule scan finished: {0}, {1}";
        public static string EmailSubjectScheduleScanServer => "Email subject schedule scan server.";
        public static string ScanResult => "Scan result: {0}";
        public static string EmailNotificationNotSent => "Email notification not sent: {0}, {1}";
        public static string NoFixSQLScript => "No fix sql script.";
        public static string CantConnectToServer => "Cant connect to server.";
        public static string QuickHealthCheckPerformed => "Quick health check performed.";
        public static string VerifyAgentRunning => "Verify agent running: {0}";
        public static string AgentIsntRunningVerifyInstallation => "Agent isnt running verify installation: {0}";
        public static string NoSelectedRows => "No selected rows.";
        public static string SnapshotsNotMesured => "Snapshots not mesured.";
        public static string NoDataAvailable => "No data available.";
        public static string NotValidResult => "Not valid result.";
        public static string NotValidSeverity => "Not valid severity.";
        public static string OpenFile => "The {0} file {1} is created. Open it?";
        public static string DocumentInUse => "Document in use.";
        public static string SmtpNotConfigured => "Smtp not configured.";
        public static string ErrorOnSelectedServerChanged => "Error on selected server changed.";
        public static string AtLeastOneEmailAddressIsRequired => "At least one email address is required.";
        public static string NoCheckedNoticifations => "No checked noticifations.";
        public static string ScheduleMustBeProvided => "Schedule must be provided.";
        public static string DeleteSchedulesQuestion => "Delete the selected schedules?";
        public static string DisabledScheduleCannotRun => "Disabled schedule cannot run.";
        public static string SomeSchedulesDisabledQuestion => "Some of the schedules are disabled. Run the others?";
        public static string ScheduleOnlyOne => "Schedule only one.";
        public static string PleaseWait => "Please wait...";
        public static string AtLeastOneScanOption => "At least one scan option.";
        public static string FollowingSettingsNotConfigured => "The following quick actions are not configured: ";
        public static string QuickActionSettingsSaved => "Quick action settings saved.";
        public static string SuspendedReasonMaxErrorsReached => "Suspended reason max errors reached: {0}";
        public static string SuspendedReasonMaxViolationsReached => "Suspended reason max violations reached: {0}";
        public static string SuspendedReasonMaxImpactReached => "Suspended reason max impact reached: {0}";
        public static string OldVerion => "Old verion: {0}, {1}";
        public static string FailedConnection => "Failed connection: {0}";
        public static string NoSelectedServers => "No selected servers.";
        public static string MultipleRowsSelected => "Multiple rows selected.";
        public static string NotSelectedRow => "Not selected row.";
        public static string DATFiles => "Server list files (*.dat)|*.dat";
        public static string HealthCheckOnSelectedServer => "Health check on selected server: {0}";
        public static string DeleteSelectedServers => "Delete the selected servers?";
        public static string PerformingQuickScan => "Performing quick scan.";
        public static string PerformingQuickCompare => "Performing quick compare.";
        public static string SelectServerOrSnapshot => "Select server or snapshot.";
        public static string QuickHealthCheck => "Quick health check.";
        public static string PerformingQuickHealthCheck => "Performing quick health check.";
        public static string SelectServerFromExplirer => "Select server from explirer.";
        public static string QuickDoc => "Quick documentation";
        public static string PerformQuickDocumentation => "Perform quick documentation.";
        public static string MaskNotInstalled => "Mask not installed.";
        public static string NoSQLServer => "No sql server.";
        public static string DOCFiles => "Word documents (*.docx)|*.docx";
        public static string HealthCheck => "Health check";
        public static string PDFFiles => "PDF files (*.pdf)|*.pdf";
        public static string XLSXFiles => "Excel workbooks (*.xlsx)|*.xlsx";
        public static string Comparison => "Comparison";
        public static string Inventory => "Inventory";
        public static string Instance => "Instance";
        public static string NotScannedDoYouWantToScan => "The server is not scanned yet. Do you want to scan it?";
        public static string FailedToConnectToCRD => "Failed to connect to crd.";
        public static string DownloadingData => "Downloading data...";
        public static string StatusReady => "Ready";
        public static string ManageToJobServerExpressVersion => "Manage to job server express version.";
        public static string JobNotGoodVersion => "Job not good version.";
        public static string ConnectingToCrd => "Connecting to the central repository...";
        public static string JobNotInstalled => "Job not installed.";
        public static string InstallingCrd => "Installing the central repository...";
        public static string CRDConnectFail => "Crd connect fail.";
        public static string CrdUnavailable => "The central repository is not available.";

        /// <summary>The resources embedded under this class's name (none are: the repository scripts XController runs by name are missing).</summary>
        public static System.Resources.ResourceManager ResourceManager { get; } = new System.Resources.ResourceManager("SelsaRen.Manage.UI.Properties.Resources", typeof(Resources).Assembly);
    }
}
