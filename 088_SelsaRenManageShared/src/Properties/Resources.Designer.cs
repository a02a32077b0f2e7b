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
    }
}
