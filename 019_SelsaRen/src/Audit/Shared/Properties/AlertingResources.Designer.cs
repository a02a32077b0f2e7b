namespace SelsaRen.Audit.Shared.Properties {
    /// <summary>
    ///   Строго типизированный класс ресурсов для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AlertingResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AlertingResources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Audit.Shared.Properties.AlertingResources", typeof(AlertingResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Alert sent when specific event has occurred.
        /// </summary>
        internal static string Alert_Description_Email {
            get {
                return ResourceManager.GetString("Alert_Description_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}_{1}.
        /// </summary>
        internal static string BeforeAfterAlert_DefaultName {
            get {
                return ResourceManager.GetString("BeforeAfterAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database size (data and log files) is {0}.
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_NotOk {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_NotOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database size (data and log files) is {0}.
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_Ok {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_DefaultBodyLine1_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database size (data file) is {0}. 
        ///Database size (log file) is {1}. 
        ///Database size (sum of both files) is {2}.
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_DefaultBodyLine2 {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_DefaultBodyLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CreateCentralRepositoryDatabaseSizeAlert().
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_DefaultName {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database size is over the limit!.
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_DefaultSubject_NotOk {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_DefaultSubject_NotOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database size is OK..
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_DefaultSubject_Ok {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_DefaultSubject_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This alert is triggered when central repository database size exceeds the required limit.
        /// </summary>
        internal static string CentralRepositoryDatabaseSizeAlert_Description_Line2 {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseSizeAlert_Description_Line2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database tampering is detected!.
        /// </summary>
        internal static string CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line1 {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Report stores unchanged..
        /// </summary>
        internal static string CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line2 {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseTamperingAlert_DefaultBody_Line2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CreateCentralRepositoryDatabaseTamperingAlert().
        /// </summary>
        internal static string CentralRepositoryDatabaseTamperingAlert_DefaultName {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseTamperingAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database tampering is detected!.
        /// </summary>
        internal static string CentralRepositoryDatabaseTamperingAlert_DefaultSubject {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseTamperingAlert_DefaultSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This alert is triggered every time central repository database modification is detected.
        /// </summary>
        internal static string CentralRepositoryDatabaseTamperingAlert_Description_Line2 {
            get {
                return ResourceManager.GetString("CentralRepositoryDatabaseTamperingAlert_Description_Line2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The SQL statement is not executed due to the error message: {0}.
        ///  Please change the SQL statement..
        /// </summary>
        internal static string CustomSqlAlert_DefaultBody_ErrorLine1 {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultBody_ErrorLine1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 
        ///Result summary:
        ///		Returned columns:
        ///			{0}.
        /// </summary>
        internal static string CustomSqlAlert_DefaultBody_ErrorLine2 {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultBody_ErrorLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 		Returned rows: {0}.
        /// </summary>
        internal static string CustomSqlAlert_DefaultBody_ErrorLine3 {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultBody_ErrorLine3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Custom SQL #{0} trigger returning {1} row(s).
        /// </summary>
        internal static string CustomSqlAlert_DefaultBody_Line1 {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultBody_Line1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 
        ///Result summary:
        ///		Returned columns:
        ///			{0}.
        /// </summary>
        internal static string CustomSqlAlert_DefaultBody_Line2 {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultBody_Line2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}_{1}.
        /// </summary>
        internal static string CustomSqlAlert_DefaultName {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Custom SQL alert triggered on {0} report(s).
        /// </summary>
        internal static string CustomSqlAlert_DefaultSubject_NotOk {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultSubject_NotOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Custom SQL alert NOT triggered..
        /// </summary>
        internal static string CustomSqlAlert_DefaultSubject_Ok {
            get {
                return ResourceManager.GetString("CustomSqlAlert_DefaultSubject_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {1}_{2}.
        /// </summary>
        internal static string DataAlert_DefaultName {
            get {
                return ResourceManager.GetString("DataAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Event #{0} for {1}: {2}.
        /// </summary>
        internal static string DataAlert_DefaultSubject {
            get {
                return ResourceManager.GetString("DataAlert_DefaultSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Disk space alert for {0}.
        /// </summary>
        internal static string DiskSpaceAlertForAuditingInstance_DefaultName {
            get {
                return ResourceManager.GetString("DiskSpaceAlertForAuditingInstance_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Disk space alert for central repository host.
        /// </summary>
        internal static string DiskSpaceAlertForCentralRepositoryHost_DefaultName {
            get {
                return ResourceManager.GetString("DiskSpaceAlertForCentralRepositoryHost_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DC agent returning error {0} on query execution attempt.
        /// </summary>
        internal static string NetworkConnectivityAlert_DefaultBodyLine1_NotOk {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_DefaultBodyLine1_NotOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DC agent returning available on query execution attempt.
        /// </summary>
        internal static string NetworkConnectivityAlert_DefaultBodyLine1_Ok {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_DefaultBodyLine1_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Actor sends ReadyForWork events every {0} second(s) and returns error 2747 when central repository queue is full, where queue size is set to {1}. Queue size can be increased to max 2147483647..
        /// </summary>
        internal static string NetworkConnectivityAlert_DefaultBodyLine2 {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_DefaultBodyLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CreateNetworkConnectivityAlert().
        /// </summary>
        internal static string NetworkConnectivityAlert_DefaultName {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connectivity issue between {0}.
        /// </summary>
        internal static string NetworkConnectivityAlert_DefaultSubject_NotOk {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_DefaultSubject_NotOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connectivity is OK between {0}.
        /// </summary>
        internal static string NetworkConnectivityAlert_DefaultSubject_Ok {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_DefaultSubject_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This alert is triggered when there is a connectivity issue between the IC, DC, and the CR instance.
        /// </summary>
        internal static string NetworkConnectivityAlert_Description_Line2 {
            get {
                return ResourceManager.GetString("NetworkConnectivityAlert_Description_Line2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на N/A.
        /// </summary>
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}_{1}.
        /// </summary>
        internal static string SQLServerConnectivityAlert_DefaultName {
            get {
                return ResourceManager.GetString("SQLServerConnectivityAlert_DefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Collecting agent can catch up on package collecting when package collecting service is available..
        /// </summary>
        internal static string SystemAlert_PackageCollecting_WillNotStop {
            get {
                return ResourceManager.GetString("SystemAlert_PackageCollecting_WillNotStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This alert will be triggered when package editing mode is enabled..
        /// </summary>
        internal static string SystemAlert_PackageCollecting_WillStop {
            get {
                return ResourceManager.GetString("SystemAlert_PackageCollecting_WillStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This alert is triggered when {0} event(s) are matched since:
        ///	{1}
        ///on {2}.
        /// </summary>
        internal static string UniversalAlertDescription1_Line1 {
            get {
                return ResourceManager.GetString("UniversalAlertDescription1_Line1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This alert is triggered when {0} event(s) are matched during the:
        ///	{1}
        ///session for login name(s): {2}, application(s): {3}, database instance(s)/schema(s): {4}, SQL statement(s): {5}, or Operation(s): {6}.
        /// </summary>
        internal static string UniversalAlertDescription2_Line1 {
            get {
                return ResourceManager.GetString("UniversalAlertDescription2_Line1", resourceCulture);
            }
        }
    }
}
