namespace SelsaRen.Manage.Shared.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Manage.Shared.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access to the server is forbidden..
        /// </summary>
        public static string AccessForbidden {
            get {
                return ResourceManager.GetString("AccessForbidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        public static string AuthorDefault {
            get {
                return ResourceManager.GetString("AuthorDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot load the server list..
        /// </summary>
        public static string CannotLoadServerListExceptionMessage {
            get {
                return ResourceManager.GetString("CannotLoadServerListExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot save the server list..
        /// </summary>
        public static string CannotSaveServerListExceptionMessage {
            get {
                return ResourceManager.GetString("CannotSaveServerListExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        public static string CompanyDefault {
            get {
                return ResourceManager.GetString("CompanyDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparison on {0}.
        /// </summary>
        public static string ComparisonOn {
            get {
                return ResourceManager.GetString("ComparisonOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparison skipped: a server is under maintenance..
        /// </summary>
        public static string ComparisonOperationSkipped {
            get {
                return ResourceManager.GetString("ComparisonOperationSkipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparison of .
        /// </summary>
        public static string Comparison_Message {
            get {
                return ResourceManager.GetString("Comparison_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discovery by .
        /// </summary>
        public static string Discovery_Message {
            get {
                return ResourceManager.GetString("Discovery_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The documentation file is in use by another process..
        /// </summary>
        public static string DocumentInUse {
            get {
                return ResourceManager.GetString("DocumentInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Documentation failed..
        /// </summary>
        public static string DocumentationFailed {
            get {
                return ResourceManager.GetString("DocumentationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Documentation created: .
        /// </summary>
        public static string DocumentationSuccess {
            get {
                return ResourceManager.GetString("DocumentationSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute T-SQL script on {0}.
        /// </summary>
        public static string ExecuteTSQLscript {
            get {
                return ResourceManager.GetString("ExecuteTSQLscript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User {0} cannot control the agent service on {1}..
        /// </summary>
        public static string FailedToStartAgentExceptionMessage {
            get {
                return ResourceManager.GetString("FailedToStartAgentExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Health check of servers: .
        /// </summary>
        public static string Health_Message {
            get {
                return ResourceManager.GetString("Health_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Health check.
        /// </summary>
        public static string Healthcheck_Action {
            get {
                return ResourceManager.GetString("Healthcheck_Action", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instance address cannot be null..
        /// </summary>
        public static string InstanceAddressCannotBeNull {
            get {
                return ResourceManager.GetString("InstanceAddressCannotBeNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link.
        /// </summary>
        public static string LinkDefault {
            get {
                return ResourceManager.GetString("LinkDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login failed: the user name or password is incorrect..
        /// </summary>
        public static string LoginIncorrect {
            get {
                return ResourceManager.GetString("LoginIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New servers found:.
        /// </summary>
        public static string NewServersFound {
            get {
                return ResourceManager.GetString("NewServersFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Servers that are not registered:.
        /// </summary>
        public static string NotRegistredServers {
            get {
                return ResourceManager.GetString("NotRegistredServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The {0} file {1} has been saved. Do you want to open it?.
        /// </summary>
        public static string OpenFile {
            get {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to |All files (*.*)|*.*.
        /// </summary>
        public static string OrAllFiles {
            get {
                return ResourceManager.GetString("OrAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service Control Manager.
        /// </summary>
        public static string SCM {
            get {
                return ResourceManager.GetString("SCM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server.
        /// </summary>
        public static string SQLServer {
            get {
                return ResourceManager.GetString("SQLServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SQL Server command failed..
        /// </summary>
        public static string SQLServerCommandFailed {
            get {
                return ResourceManager.GetString("SQLServerCommandFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analysis Services.
        /// </summary>
        public static string SSAS {
            get {
                return ResourceManager.GetString("SSAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Integration Services.
        /// </summary>
        public static string SSIS {
            get {
                return ResourceManager.GetString("SSIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server Resolution Protocol.
        /// </summary>
        public static string SSRP {
            get {
                return ResourceManager.GetString("SSRP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reporting Services.
        /// </summary>
        public static string SSRS {
            get {
                return ResourceManager.GetString("SSRS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Servers under maintenance:.
        /// </summary>
        public static string ScheduledServersUnderMaintenance {
            get {
                return ResourceManager.GetString("ScheduledServersUnderMaintenance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server is not connected..
        /// </summary>
        public static string ServerNotConnected {
            get {
                return ResourceManager.GetString("ServerNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server is offline or cannot be reached..
        /// </summary>
        public static string ServerOffline {
            get {
                return ResourceManager.GetString("ServerOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service {0} on {1} was restarted..
        /// </summary>
        public static string ServiceRestartedSuccessful {
            get {
                return ResourceManager.GetString("ServiceRestartedSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service {0} on {1} was started..
        /// </summary>
        public static string ServiceStartedSuccessful {
            get {
                return ResourceManager.GetString("ServiceStartedSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service {0} on {1} was stopped..
        /// </summary>
        public static string ServiceStoppedSuccessful {
            get {
                return ResourceManager.GetString("ServiceStoppedSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T-SQL script on {0}.
        /// </summary>
        public static string TScriptOn {
            get {
                return ResourceManager.GetString("TScriptOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string TextDefault {
            get {
                return ResourceManager.GetString("TextDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown error..
        /// </summary>
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Management Instrumentation.
        /// </summary>
        public static string WMI {
            get {
                return ResourceManager.GetString("WMI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All fields must be filled in..
        /// </summary>
        public static string AllFieldsMustBeFilled {
            get {
                return ResourceManager.GetString("AllFieldsMustBeFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The central repository configuration cannot be saved..
        /// </summary>
        public static string CannotSaveCRDConfiguration {
            get {
                return ResourceManager.GetString("CannotSaveCRDConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot connect to the server..
        /// </summary>
        public static string CantConnectToServer {
            get {
                return ResourceManager.GetString("CantConnectToServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking sysadmin rights....
        /// </summary>
        public static string CheckingIsSysadmin {
            get {
                return ResourceManager.GetString("CheckingIsSysadmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clone rule.
        /// </summary>
        public static string CloneRule {
            get {
                return ResourceManager.GetString("CloneRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to SQL Server.
        /// </summary>
        public static string ConnectToSqlServer {
            get {
                return ResourceManager.GetString("ConnectToSqlServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to the central repository database....
        /// </summary>
        public static string ConnectingCentralRepositoryDatabase {
            get {
                return ResourceManager.GetString("ConnectingCentralRepositoryDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The central repository database could not be created..
        /// </summary>
        public static string CouldntCreateCentralRepositoryDatabase {
            get {
                return ResourceManager.GetString("CouldntCreateCentralRepositoryDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the central repository database....
        /// </summary>
        public static string CreatingCentralRepositoryDatabase {
            get {
                return ResourceManager.GetString("CreatingCentralRepositoryDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DAT files (*.dat)|*.dat.
        /// </summary>
        public static string DATFiles {
            get {
                return ResourceManager.GetString("DATFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        public static string DashboardIgnore {
            get {
                return ResourceManager.GetString("DashboardIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unignore.
        /// </summary>
        public static string DashboardUnIgnore {
            get {
                return ResourceManager.GetString("DashboardUnIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View all properties.
        /// </summary>
        public static string DashboardViewAllProperties {
            get {
                return ResourceManager.GetString("DashboardViewAllProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View details.
        /// </summary>
        public static string DashboardViewDetails {
            get {
                return ResourceManager.GetString("DashboardViewDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database {0} already exists. Do you want to use it?.
        /// </summary>
        public static string DatabaseAlreadyExistsDoYouWantToUseIt {
            get {
                return ResourceManager.GetString("DatabaseAlreadyExistsDoYouWantToUseIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the selected servers?.
        /// </summary>
        public static string DeleteSelectedServers {
            get {
                return ResourceManager.GetString("DeleteSelectedServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a documentation style..
        /// </summary>
        public static string DocumentationStyleValidationError {
            get {
                return ResourceManager.GetString("DocumentationStyleValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compiled HTML help (*.chm).
        /// </summary>
        public static string Documentation_Chm_ExtensionDescription {
            get {
                return ResourceManager.GetString("Documentation_Chm_ExtensionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Word 97-2003 document (*.doc).
        /// </summary>
        public static string Documentation_Do_ExtensionDescription {
            get {
                return ResourceManager.GetString("Documentation_Do_ExtensionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Word document (*.docx).
        /// </summary>
        public static string Documentation_Docx_ExtensionDescription {
            get {
                return ResourceManager.GetString("Documentation_Docx_ExtensionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HTML (*.html).
        /// </summary>
        public static string Documentation_Html_ExtensionDescription {
            get {
                return ResourceManager.GetString("Documentation_Html_ExtensionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF document (*.pdf).
        /// </summary>
        public static string Documentation_Pdf_ExtensionDescription {
            get {
                return ResourceManager.GetString("Documentation_Pdf_ExtensionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit connection.
        /// </summary>
        public static string EditConnection {
            get {
                return ResourceManager.GetString("EditConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit central repository.
        /// </summary>
        public static string EditCrd {
            get {
                return ResourceManager.GetString("EditCrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit rule {0}.
        /// </summary>
        public static string EditRule {
            get {
                return ResourceManager.GetString("EditRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder name cannot be empty..
        /// </summary>
        public static string FolderCantBeEmpty {
            get {
                return ResourceManager.GetString("FolderCantBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The impact value is not valid..
        /// </summary>
        public static string HealthValidationImpactValue {
            get {
                return ResourceManager.GetString("HealthValidationImpactValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The violation value is not valid..
        /// </summary>
        public static string HealthValidationViolationValue {
            get {
                return ResourceManager.GetString("HealthValidationViolationValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The impact score is not valid..
        /// </summary>
        public static string HealthValitationImpactScore {
            get {
                return ResourceManager.GetString("HealthValitationImpactScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install central repository.
        /// </summary>
        public static string InstalCrd {
            get {
                return ResourceManager.GetString("InstalCrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The connection to SQL Server is not valid..
        /// </summary>
        public static string InvalidConnectionToSqlServer {
            get {
                return ResourceManager.GetString("InvalidConnectionToSqlServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The masking tool is not installed. Do you want to download it?.
        /// </summary>
        public static string MaskNotInstalled {
            get {
                return ResourceManager.GetString("MaskNotInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than one row is selected. Select one row..
        /// </summary>
        public static string MultipleRowsSelected {
            get {
                return ResourceManager.GetString("MultipleRowsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No SQL Server is selected..
        /// </summary>
        public static string NoSQLServer {
            get {
                return ResourceManager.GetString("NoSQLServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No rows are selected..
        /// </summary>
        public static string NoSelectedRows {
            get {
                return ResourceManager.GetString("NoSelectedRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a row first..
        /// </summary>
        public static string NotSelectedRow {
            get {
                return ResourceManager.GetString("NotSelectedRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open folder.
        /// </summary>
        public static string OpenFolder {
            get {
                return ResourceManager.GetString("OpenFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick documentation has started..
        /// </summary>
        public static string PerformQuickDocumentation {
            get {
                return ResourceManager.GetString("PerformQuickDocumentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing quick comparison....
        /// </summary>
        public static string PerformingQuickCompare {
            get {
                return ResourceManager.GetString("PerformingQuickCompare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing quick health check....
        /// </summary>
        public static string PerformingQuickHealthCheck {
            get {
                return ResourceManager.GetString("PerformingQuickHealthCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing quick health check....
        /// </summary>
        public static string PerformingQuickHealthcheck {
            get {
                return ResourceManager.GetString("PerformingQuickHealthCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing quick scan....
        /// </summary>
        public static string PerformingQuickScan {
            get {
                return ResourceManager.GetString("PerformingQuickScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing quick snapshot....
        /// </summary>
        public static string PerformingQuickSnapshot {
            get {
                return ResourceManager.GetString("PerformingQuickSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait.
        /// </summary>
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem saving the rule..
        /// </summary>
        public static string ProblemSavingRule {
            get {
                return ResourceManager.GetString("ProblemSavingRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick documentation.
        /// </summary>
        public static string QuickDoc {
            get {
                return ResourceManager.GetString("QuickDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick health check.
        /// </summary>
        public static string QuickHealthCheck {
            get {
                return ResourceManager.GetString("QuickHealthCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A rule named {0} already exists..
        /// </summary>
        public static string RuleExists {
            get {
                return ResourceManager.GetString("RuleExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample footer text.
        /// </summary>
        public static string SampleFooterText {
            get {
                return ResourceManager.GetString("SampleFooterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample header text.
        /// </summary>
        public static string SampleHeaderText {
            get {
                return ResourceManager.GetString("SampleHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the central repository database configuration....
        /// </summary>
        public static string SavingCentralRepositoryDatabaseConfiguration {
            get {
                return ResourceManager.GetString("SavingCentralRepositoryDatabaseConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a folder.
        /// </summary>
        public static string SelectDirectoryTemp {
            get {
                return ResourceManager.GetString("SelectDirectoryTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select folder for .
        /// </summary>
        public static string SelectFolderFor {
            get {
                return ResourceManager.GetString("SelectFolderFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a server in the server explorer..
        /// </summary>
        public static string SelectServerFromExplirer {
            get {
                return ResourceManager.GetString("SelectServerFromExplirer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a server or a snapshot..
        /// </summary>
        public static string SelectServerOrSnapshot {
            get {
                return ResourceManager.GetString("SelectServerOrSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server is already added..
        /// </summary>
        public static string ServerAlreadyAdded {
            get {
                return ResourceManager.GetString("ServerAlreadyAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server is being processed....
        /// </summary>
        public static string ServerBeingProcessed {
            get {
                return ResourceManager.GetString("ServerBeingProcessed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sysadmin credentials are required..
        /// </summary>
        public static string SysadminCredentialsRequired {
            get {
                return ResourceManager.GetString("SysadminCredentialsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify that the agent service is running..
        /// </summary>
        public static string VerifyAgentRunning {
            get {
                return ResourceManager.GetString("VerifyAgentRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SelsaRenManageAgent.
        /// </summary>
        public static string SERVICE_NAME {
            get {
                return ResourceManager.GetString("SERVICE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SelsaRen Manage Agent.
        /// </summary>
        public static string SERVICE_DISPLAY_NAME {
            get {
                return ResourceManager.GetString("SERVICE_DISPLAY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Runs the scheduled and requested jobs of SelsaRen Manage..
        /// </summary>
        public static string SERVICE_DESCRIPTION {
            get {
                return ResourceManager.GetString("SERVICE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped: the job is disabled..
        /// </summary>
        public static string Skipped_Disabled {
            get {
                return ResourceManager.GetString("Skipped_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipped: the server is in its maintenance period..
        /// </summary>
        public static string Skipped_Maintenance_period {
            get {
                return ResourceManager.GetString("Skipped_Maintenance_period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        public static string Job_OnCompleted_N_a {
            get {
                return ResourceManager.GetString("Job_OnCompleted_N_a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job failed.
        /// </summary>
        public static string JobFailureNotification {
            get {
                return ResourceManager.GetString("JobFailureNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job succeeded.
        /// </summary>
        public static string JobSuccessNotification {
            get {
                return ResourceManager.GetString("JobSuccessNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job cancelled.
        /// </summary>
        public static string JobCancelNotification {
            get {
                return ResourceManager.GetString("JobCancelNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job skipped.
        /// </summary>
        public static string JobSkipNotification {
            get {
                return ResourceManager.GetString("JobSkipNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job finished with information.
        /// </summary>
        public static string JobSuccessWithInfoNotification {
            get {
                return ResourceManager.GetString("JobSuccessWithInfoNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job succeeded: comparison report.
        /// </summary>
        public static string JobSuccessWithComparisonReportNotification {
            get {
                return ResourceManager.GetString("JobSuccessWithComparisonReportNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job succeeded: documentation report.
        /// </summary>
        public static string JobSuccessWithDocumentationReportNotification {
            get {
                return ResourceManager.GetString("JobSuccessWithDocumentationReportNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time (12-hour).
        /// </summary>
        public static string Time12 {
            get {
                return ResourceManager.GetString("Time12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time (24-hour).
        /// </summary>
        public static string Time24 {
            get {
                return ResourceManager.GetString("Time24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The time of the run, 12-hour clock.
        /// </summary>
        public static string Tooltip_12h {
            get {
                return ResourceManager.GetString("Tooltip_12h", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The time of the run, 24-hour clock.
        /// </summary>
        public static string Tooltip_24h {
            get {
                return ResourceManager.GetString("Tooltip_24h", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Tooltip_Date {
            get {
                return ResourceManager.GetString("Tooltip_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server's address.
        /// </summary>
        public static string Tooltip_ServerAdressName {
            get {
                return ResourceManager.GetString("Tooltip_ServerAdressName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string ServerName {
            get {
                return ResourceManager.GetString("ServerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %Date%.
        /// </summary>
        public static string DateTemplate {
            get {
                return ResourceManager.GetString("DateTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %Time12%.
        /// </summary>
        public static string Time12Template {
            get {
                return ResourceManager.GetString("Time12Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %Time24%.
        /// </summary>
        public static string Time24Template {
            get {
                return ResourceManager.GetString("Time24Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %Server%.
        /// </summary>
        public static string ServerTemplate {
            get {
                return ResourceManager.GetString("ServerTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        public static string ServerTag {
            get {
                return ResourceManager.GetString("ServerTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to yyyyMMdd.
        /// </summary>
        public static string yyyyMMdd {
            get {
                return ResourceManager.GetString("yyyyMMdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hhmmsstt.
        /// </summary>
        public static string hmmss {
            get {
                return ResourceManager.GetString("hmmss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HHmmss.
        /// </summary>
        public static string hhmmss {
            get {
                return ResourceManager.GetString("hhmmss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to header_variable.
        /// </summary>
        public static string HeaderVar {
            get {
                return ResourceManager.GetString("HeaderVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to footer_variable.
        /// </summary>
        public static string FooterVar {
            get {
                return ResourceManager.GetString("FooterVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to font_header_variable.
        /// </summary>
        public static string FontHeaderVar {
            get {
                return ResourceManager.GetString("FontHeaderVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to font_footer_variable.
        /// </summary>
        public static string FontFooterVar {
            get {
                return ResourceManager.GetString("FontFooterVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %Server%_%Date%_%Time24%_%Time12%.
        /// </summary>
        public static string FilenameTemplate {
            get {
                return ResourceManager.GetString("FilenameTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SelsaRen.
        /// </summary>
        public static string SelsaRen {
            get {
                return ResourceManager.GetString("SelsaRen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SelsaRen Manage.
        /// </summary>
        public static string SelsaRenManage {
            get {
                return ResourceManager.GetString("SelsaRenManage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No defaults of your own are saved yet..
        /// </summary>
        public static string SetDefaults {
            get {
                return ResourceManager.GetString("SetDefaults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New folder.
        /// </summary>
        public static string CreateNewFolder {
            get {
                return ResourceManager.GetString("CreateNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A folder of this name already exists..
        /// </summary>
        public static string FolderAlreadyExists {
            get {
                return ResourceManager.GetString("FolderAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename folder.
        /// </summary>
        public static string RenameFolder {
            get {
                return ResourceManager.GetString("RenameFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activities select a value from grid..
        /// </summary>
        public static string Activities_SelectAValueFromGrid {
            get {
                return ResourceManager.GetString("Activities_SelectAValueFromGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the selected activities?.
        /// </summary>
        public static string Activities_ConfirmDelete {
            get {
                return ResourceManager.GetString("Activities_ConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select mail to edit..
        /// </summary>
        public static string SelectMailToEdit {
            get {
                return ResourceManager.GetString("SelectMailToEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to remove the selected e-mail address?.
        /// </summary>
        public static string DoYouWantToRemoveSelectedEmail {
            get {
                return ResourceManager.GetString("DoYouWantToRemoveSelectedEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select only one email..
        /// </summary>
        public static string SelectOnlyOneEmail {
            get {
                return ResourceManager.GetString("SelectOnlyOneEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit email..
        /// </summary>
        public static string EditEmail {
            get {
                return ResourceManager.GetString("EditEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select email to edit..
        /// </summary>
        public static string SelectEmailToEdit {
            get {
                return ResourceManager.GetString("SelectEmailToEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select email to remove..
        /// </summary>
        public static string SelectEmailToRemove {
            get {
                return ResourceManager.GetString("SelectEmailToRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display name empty..
        /// </summary>
        public static string DisplayNameEmpty {
            get {
                return ResourceManager.GetString("DisplayNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dns empty..
        /// </summary>
        public static string DNSEmpty {
            get {
                return ResourceManager.GetString("DNSEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dns not in ip form..
        /// </summary>
        public static string DnsNotInIpForm {
            get {
                return ResourceManager.GetString("DnsNotInIpForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User filed empty..
        /// </summary>
        public static string UserFiledEmpty {
            get {
                return ResourceManager.GetString("UserFiledEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password field empty..
        /// </summary>
        public static string PasswordFieldEmpty {
            get {
                return ResourceManager.GetString("PasswordFieldEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schedule running..
        /// </summary>
        public static string ScheduleRunning {
            get {
                return ResourceManager.GetString("ScheduleRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schedule created for discovery..
        /// </summary>
        public static string ScheduleCreatedForDiscovery {
            get {
                return ResourceManager.GetString("ScheduleCreatedForDiscovery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Related servers..
        /// </summary>
        public static string RelatedServers {
            get {
                return ResourceManager.GetString("RelatedServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML files (*.xml)|*.xml.
        /// </summary>
        public static string FileTypeXml {
            get {
                return ResourceManager.GetString("FileTypeXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a snapshot?.
        /// </summary>
        public static string CreateSnapshotQuestion {
            get {
                return ResourceManager.GetString("CreateSnapshotQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string GeneralFolderName {
            get {
                return ResourceManager.GetString("GeneralFolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshots.
        /// </summary>
        public static string SnapshotsFolderName {
            get {
                return ResourceManager.GetString("SnapshotsFolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is not available.
        /// </summary>
        public static string Tooltip_IsNotAvailable {
            get {
                return ResourceManager.GetString("Tooltip_IsNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tooltip health check failed..
        /// </summary>
        public static string Tooltip_HealthCheckFailed {
            get {
                return ResourceManager.GetString("Tooltip_HealthCheckFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tooltip sql server agent not running..
        /// </summary>
        public static string Tooltip_SqlServerAgentNotRunning {
            get {
                return ResourceManager.GetString("Tooltip_SqlServerAgentNotRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refreshing....
        /// </summary>
        public static string Refreshing {
            get {
                return ResourceManager.GetString("Refreshing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        public static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string High {
            get {
                return ResourceManager.GetString("High", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Agent cannot connect to crd..
        /// </summary>
        public static string AgentCannotConnectToCrd {
            get {
                return ResourceManager.GetString("AgentCannotConnectToCrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the snapshot {0}?.
        /// </summary>
        public static string DeleteSnapshot_ {
            get {
                return ResourceManager.GetString("DeleteSnapshot_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default folder cannot be renamed..
        /// </summary>
        public static string DefaultFolderCannotBeRenamed {
            get {
                return ResourceManager.GetString("DefaultFolderCannotBeRenamed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default folder cannot be removed..
        /// </summary>
        public static string DefaultFolderCannotBeRemoved {
            get {
                return ResourceManager.GetString("DefaultFolderCannotBeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder with servers cannot be removed..
        /// </summary>
        public static string FolderWithServersCannotBeRemoved {
            get {
                return ResourceManager.GetString("FolderWithServersCannotBeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the selected folder?.
        /// </summary>
        public static string DeleteSelectedFolder_ {
            get {
                return ResourceManager.GetString("DeleteSelectedFolder_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to restart server with crd..
        /// </summary>
        public static string UnableToRestartServerWithCrd {
            get {
                return ResourceManager.GetString("UnableToRestartServerWithCrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to stop server with crd..
        /// </summary>
        public static string UnableToStopServerWithCrd {
            get {
                return ResourceManager.GetString("UnableToStopServerWithCrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select source and destination..
        /// </summary>
        public static string SelectSourceAndDestination {
            get {
                return ResourceManager.GetString("SelectSourceAndDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparison in progress..
        /// </summary>
        public static string ComparisonInProgress {
            get {
                return ResourceManager.GetString("ComparisonInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schedule name empty..
        /// </summary>
        public static string ScheduleNameEmpty {
            get {
                return ResourceManager.GetString("ScheduleNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next schedule in past..
        /// </summary>
        public static string NextScheduleInPast {
            get {
                return ResourceManager.GetString("NextScheduleInPast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schedule end time in past..
        /// </summary>
        public static string ScheduleEndTimeInPast {
            get {
                return ResourceManager.GetString("ScheduleEndTimeInPast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local pc not part of domain..
        /// </summary>
        public static string LocalPcNotPartOfDomain {
            get {
                return ResourceManager.GetString("LocalPcNotPartOfDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid ip from..
        /// </summary>
        public static string InvalidIPFrom {
            get {
                return ResourceManager.GetString("InvalidIPFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid ip to..
        /// </summary>
        public static string InvalidIPTo {
            get {
                return ResourceManager.GetString("InvalidIPTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check server type..
        /// </summary>
        public static string CheckServerType {
            get {
                return ResourceManager.GetString("CheckServerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server not checked..
        /// </summary>
        public static string ServerNotChecked {
            get {
                return ResourceManager.GetString("ServerNotChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum instances for licence reached..
        /// </summary>
        public static string MaximumInstancesForLicenceReached {
            get {
                return ResourceManager.GetString("MaximumInstancesForLicenceReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server added manually..
        /// </summary>
        public static string ServerAddedManually {
            get {
                return ResourceManager.GetString("ServerAddedManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select one rule..
        /// </summary>
        public static string SelectOneRule {
            get {
                return ResourceManager.GetString("SelectOneRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No rule selected..
        /// </summary>
        public static string NoRuleSelected {
            get {
                return ResourceManager.GetString("NoRuleSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select one row..
        /// </summary>
        public static string SelectOneRow {
            get {
                return ResourceManager.GetString("SelectOneRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select server to perform quick snapshot..
        /// </summary>
        public static string SelectServerToPerformQuickSnapshot {
            get {
                return ResourceManager.GetString("SelectServerToPerformQuickSnapshot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activities.
        /// </summary>
        public static string Activities {
            get {
                return ResourceManager.GetString("Activities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refreshing servers....
        /// </summary>
        public static string RefreshingServers {
            get {
                return ResourceManager.GetString("RefreshingServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server added for last scan..
        /// </summary>
        public static string ServerAddedForLastScan {
            get {
                return ResourceManager.GetString("ServerAddedForLastScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Agent not installed..
        /// </summary>
        public static string AgentNotInstalled {
            get {
                return ResourceManager.GetString("AgentNotInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking that the agent is running....
        /// </summary>
        public static string CheckingAgentRunning {
            get {
                return ResourceManager.GetString("CheckingAgentRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Agent not started..
        /// </summary>
        public static string AgentNotStarted {
            get {
                return ResourceManager.GetString("AgentNotStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Agent cannot be started..
        /// </summary>
        public static string AgentCannotBeStarted {
            get {
                return ResourceManager.GetString("AgentCannotBeStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrading....
        /// </summary>
        public static string Upgrading {
            get {
                return ResourceManager.GetString("Upgrading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to the central repository....
        /// </summary>
        public static string ConnectingToCrd {
            get {
                return ResourceManager.GetString("ConnectingToCrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot start ui server..
        /// </summary>
        public static string CannotStartUiServer {
            get {
                return ResourceManager.GetString("CannotStartUiServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a server or a folder to see its health checks..
        /// </summary>
        public static string ErrorOnSelectedServerChanged {
            get {
                return ResourceManager.GetString("ErrorOnSelectedServerChanged", resourceCulture);
            }
        }
    }
}
