namespace SelsaRen.Trigger.Core.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Trigger.Core.Properties.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        ///   Looks up a localized string similar to All actions were canceled..
        /// </summary>
        internal static string AllActionsCanceled {
            get {
                return ResourceManager.GetString("AllActionsCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyzing the audit architecture.
        /// </summary>
        internal static string ArchitectureAnalyze {
            get {
                return ResourceManager.GetString("ArchitectureAnalyze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the audit tables.
        /// </summary>
        internal static string ArchitectureDDL {
            get {
                return ResourceManager.GetString("ArchitectureDDL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the DDL auditing trigger.
        /// </summary>
        internal static string ArchitectureDDLAuditing {
            get {
                return ResourceManager.GetString("ArchitectureDDLAuditing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the DDL report procedures.
        /// </summary>
        internal static string ArchitectureDDLReport {
            get {
                return ResourceManager.GetString("ArchitectureDDLReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting the audit architecture.
        /// </summary>
        internal static string ArchitectureDelete {
            get {
                return ResourceManager.GetString("ArchitectureDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the audit data purge procedure.
        /// </summary>
        internal static string ArchitectureDeleteDataSP {
            get {
                return ResourceManager.GetString("ArchitectureDeleteDataSP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the aggregate reporting procedures.
        /// </summary>
        internal static string ArchitectureReportingSPAgg {
            get {
                return ResourceManager.GetString("ArchitectureReportingSPAgg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the standard reporting procedures.
        /// </summary>
        internal static string ArchitectureReportingSPStd {
            get {
                return ResourceManager.GetString("ArchitectureReportingSPStd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the undo procedures.
        /// </summary>
        internal static string ArchitectureUndoSP {
            get {
                return ResourceManager.GetString("ArchitectureUndoSP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating the audit views.
        /// </summary>
        internal static string ArchitectureViews {
            get {
                return ResourceManager.GetString("ArchitectureViews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The audit procedure is missing from the database. Install the audit architecture first..
        /// </summary>
        internal static string AuditProcedureMissingExceptionMessage {
            get {
                return ResourceManager.GetString("AuditProcedureMissingExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CREATE TRIGGER.
        /// </summary>
        internal static string DDLScript1 {
            get {
                return ResourceManager.GetString("DDLScript1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ALTER TRIGGER.
        /// </summary>
        internal static string DDLScript2 {
            get {
                return ResourceManager.GetString("DDLScript2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DROP TRIGGER.
        /// </summary>
        internal static string DDLScript3 {
            get {
                return ResourceManager.GetString("DDLScript3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file format is not valid..
        /// </summary>
        internal static string ExceptionBadFileFormat {
            get {
                return ResourceManager.GetString("ExceptionBadFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The object name is empty..
        /// </summary>
        internal static string ExceptionEmptyObjectName {
            get {
                return ResourceManager.GetString("ExceptionEmptyObjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file was not found..
        /// </summary>
        internal static string ExceptionFileNotFound {
            get {
                return ResourceManager.GetString("ExceptionFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The job was not generated..
        /// </summary>
        internal static string ExceptionJobNotGenerated {
            get {
                return ResourceManager.GetString("ExceptionJobNotGenerated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file could not be loaded..
        /// </summary>
        internal static string ExceptionLoadFile {
            get {
                return ResourceManager.GetString("ExceptionLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A purge parameter is needed..
        /// </summary>
        internal static string ExceptionPurgeParameterNeeded {
            get {
                return ResourceManager.GetString("ExceptionPurgeParameterNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The scripting could not be initialized..
        /// </summary>
        internal static string ExceptionScriptingInitialize {
            get {
                return ResourceManager.GetString("ExceptionScriptingInitialize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The scripting objects could not be reloaded..
        /// </summary>
        internal static string ExceptionScriptingObjectReload {
            get {
                return ResourceManager.GetString("ExceptionScriptingObjectReload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not connected to {0}..
        /// </summary>
        internal static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This field cannot be selected: custom rule..
        /// </summary>
        internal static string PreventCheckCustom {
            get {
                return ResourceManager.GetString("PreventCheckCustom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image fields cannot be audited..
        /// </summary>
        internal static string PreventCheckImage {
            get {
                return ResourceManager.GetString("PreventCheckImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary key fields cannot be unselected..
        /// </summary>
        internal static string PreventCheckPK {
            get {
                return ResourceManager.GetString("PreventCheckPK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text fields cannot be audited..
        /// </summary>
        internal static string PreventCheckText {
            get {
                return ResourceManager.GetString("PreventCheckText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running script {0}.
        /// </summary>
        internal static string RunningScript {
            get {
                return ResourceManager.GetString("RunningScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script {0} is missing.
        /// </summary>
        internal static string ScriptIsMissing {
            get {
                return ResourceManager.GetString("ScriptIsMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script operation completed..
        /// </summary>
        internal static string ScriptOperationCompleted {
            get {
                return ResourceManager.GetString("ScriptOperationCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script operation completed with errors..
        /// </summary>
        internal static string ScriptOperationWithErrors {
            get {
                return ResourceManager.GetString("ScriptOperationWithErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template error at line {0}, column {1}: {2} ({3}).
        /// </summary>
        internal static string TemplateErrorPosition {
            get {
                return ResourceManager.GetString("TemplateErrorPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template include not found: {0}.
        /// </summary>
        internal static string TemplateIncludeNotFound {
            get {
                return ResourceManager.GetString("TemplateIncludeNotFound", resourceCulture);
            }
        }
    }
}
