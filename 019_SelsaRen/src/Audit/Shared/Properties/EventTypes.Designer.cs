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
    public class EventTypes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EventTypes() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Audit.Shared.Properties.EventTypes", typeof(EventTypes).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Heartbeat error.
        /// </summary>
        public static string ActorHeartbeatError {
            get {
                return ResourceManager.GetString("ActorHeartbeatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Heartbeat received.
        /// </summary>
        public static string ActorHeartbeatReceived {
            get {
                return ResourceManager.GetString("ActorHeartbeatReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Heartbeat sent.
        /// </summary>
        public static string ActorHeartbeatSent {
            get {
                return ResourceManager.GetString("ActorHeartbeatSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Actor started.
        /// </summary>
        public static string ActorStarted {
            get {
                return ResourceManager.GetString("ActorStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Actor stopped.
        /// </summary>
        public static string ActorStopped {
            get {
                return ResourceManager.GetString("ActorStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configuration updated by user failure.
        /// </summary>
        public static string ConfigurationUpdatedByUserFailure {
            get {
                return ResourceManager.GetString("ConfigurationUpdatedByUserFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configuration updated by user success.
        /// </summary>
        public static string ConfigurationUpdatedByUserSuccess {
            get {
                return ResourceManager.GetString("ConfigurationUpdatedByUserSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configuration update fail.
        /// </summary>
        public static string ConfigurationUpdatedFail {
            get {
                return ResourceManager.GetString("ConfigurationUpdatedFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configuration update success.
        /// </summary>
        public static string ConfigurationUpdatedSuccess {
            get {
                return ResourceManager.GetString("ConfigurationUpdatedSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на External repository comply failure.
        /// </summary>
        public static string ConnectingDistributedComplyFail {
            get {
                return ResourceManager.GetString("ConnectingDistributedComplyFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to create event.
        /// </summary>
        public static string CreateEventError {
            get {
                return ResourceManager.GetString("CreateEventError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Disk filling actors disabled.
        /// </summary>
        public static string DiskFillingActorsDisabled {
            get {
                return ResourceManager.GetString("DiskFillingActorsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Disk filling actors enabled.
        /// </summary>
        public static string DiskFillingActorsEnabled {
            get {
                return ResourceManager.GetString("DiskFillingActorsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File quarantined.
        /// </summary>
        public static string FileQuarantined {
            get {
                return ResourceManager.GetString("FileQuarantined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File quarantining failed.
        /// </summary>
        public static string FileQuarantiningFailed {
            get {
                return ResourceManager.GetString("FileQuarantiningFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Integrity check cancel.
        /// </summary>
        public static string IntegrityCheckCancel {
            get {
                return ResourceManager.GetString("IntegrityCheckCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Integrity check finished.
        /// </summary>
        public static string IntegrityCheckFinished {
            get {
                return ResourceManager.GetString("IntegrityCheckFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Integrity check started.
        /// </summary>
        public static string IntegrityCheckStarted {
            get {
                return ResourceManager.GetString("IntegrityCheckStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на None.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package closed.
        /// </summary>
        public static string PackageClosed {
            get {
                return ResourceManager.GetString("PackageClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package created.
        /// </summary>
        public static string PackageCreated {
            get {
                return ResourceManager.GetString("PackageCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package loading finished.
        /// </summary>
        public static string PackageLoadingFinished {
            get {
                return ResourceManager.GetString("PackageLoadingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package loading started.
        /// </summary>
        public static string PackageLoadingStarted {
            get {
                return ResourceManager.GetString("PackageLoadingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package loading successful.
        /// </summary>
        public static string PackageLoadingSuccessful {
            get {
                return ResourceManager.GetString("PackageLoadingSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package transfer fail.
        /// </summary>
        public static string PackageTransferFailed {
            get {
                return ResourceManager.GetString("PackageTransferFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Package transfer success.
        /// </summary>
        public static string PackageTransferSuccess {
            get {
                return ResourceManager.GetString("PackageTransferSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trace event.
        /// </summary>
        public static string TraceEvent {
            get {
                return ResourceManager.GetString("TraceEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trace file collection finished.
        /// </summary>
        public static string TraceFileCollectionFinished {
            get {
                return ResourceManager.GetString("TraceFileCollectionFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trace file collection started.
        /// </summary>
        public static string TraceFileCollectionStarted {
            get {
                return ResourceManager.GetString("TraceFileCollectionStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trace file packing finished.
        /// </summary>
        public static string TraceFilePackingFinished {
            get {
                return ResourceManager.GetString("TraceFilePackingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trace file packing started.
        /// </summary>
        public static string TraceFilePackingStarted {
            get {
                return ResourceManager.GetString("TraceFilePackingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
