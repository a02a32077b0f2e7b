namespace SelsaRen.Diff.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class CliStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CliStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Diff.Properties.CliStrings", typeof(CliStrings).Assembly);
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
        
        internal static string AllObjectsWillBeIncluded {
            get {
                return ResourceManager.GetString("AllObjectsWillBeIncluded", resourceCulture);
            }
        }
        
        internal static string AppliedFolderMappingFile {
            get {
                return ResourceManager.GetString("AppliedFolderMappingFile", resourceCulture);
            }
        }
        
        internal static string AppliedIncludesFile {
            get {
                return ResourceManager.GetString("AppliedIncludesFile", resourceCulture);
            }
        }
        
        internal static string AppliedObjectsFilterSettings {
            get {
                return ResourceManager.GetString("AppliedObjectsFilterSettings", resourceCulture);
            }
        }
        
        internal static string AuthorDesc {
            get {
                return ResourceManager.GetString("AuthorDesc", resourceCulture);
            }
        }
        
        internal static string BakToSnapWarning {
            get {
                return ResourceManager.GetString("BakToSnapWarning", resourceCulture);
            }
        }
        
        internal static string BitwiseSetOfObjectType {
            get {
                return ResourceManager.GetString("BitwiseSetOfObjectType", resourceCulture);
            }
        }
        
        internal static string CantCreateSnapshotFile {
            get {
                return ResourceManager.GetString("CantCreateSnapshotFile", resourceCulture);
            }
        }
        
        internal static string ComparisonSummary {
            get {
                return ResourceManager.GetString("ComparisonSummary", resourceCulture);
            }
        }
        
        internal static string ComparisonSummary_Compared {
            get {
                return ResourceManager.GetString("ComparisonSummary_Compared", resourceCulture);
            }
        }
        
        internal static string ComparisonSummary_Details {
            get {
                return ResourceManager.GetString("ComparisonSummary_Details", resourceCulture);
            }
        }
        
        internal static string ComparisonSummary_Header {
            get {
                return ResourceManager.GetString("ComparisonSummary_Header", resourceCulture);
            }
        }
        
        internal static string CompatibilityLevel1 {
            get {
                return ResourceManager.GetString("CompatibilityLevel1", resourceCulture);
            }
        }
        
        internal static string CompatibilityLevel2 {
            get {
                return ResourceManager.GetString("CompatibilityLevel2", resourceCulture);
            }
        }
        
        internal static string ConnectingTo {
            get {
                return ResourceManager.GetString("ConnectingTo", resourceCulture);
            }
        }
        
        internal static string ConnectingTo1 {
            get {
                return ResourceManager.GetString("ConnectingTo1", resourceCulture);
            }
        }
        
        internal static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }
        
        internal static string ConnectionSuccessful {
            get {
                return ResourceManager.GetString("ConnectionSuccessful", resourceCulture);
            }
        }
        
        internal static string DefaultCollation1 {
            get {
                return ResourceManager.GetString("DefaultCollation1", resourceCulture);
            }
        }
        
        internal static string DefaultCollation2 {
            get {
                return ResourceManager.GetString("DefaultCollation2", resourceCulture);
            }
        }
        
        internal static string DeleteScriptsBeforeGet1 {
            get {
                return ResourceManager.GetString("DeleteScriptsBeforeGet1", resourceCulture);
            }
        }
        
        internal static string DeleteScriptsBeforeGet2 {
            get {
                return ResourceManager.GetString("DeleteScriptsBeforeGet2", resourceCulture);
            }
        }
        
        internal static string DestinationDataSourceForExportNotSpecified {
            get {
                return ResourceManager.GetString("DestinationDataSourceForExportNotSpecified", resourceCulture);
            }
        }
        
        internal static string DisableDdlTriggers {
            get {
                return ResourceManager.GetString("DisableDdlTriggers", resourceCulture);
            }
        }
        
        internal static string DoNotScriptUseStatement {
            get {
                return ResourceManager.GetString("DoNotScriptUseStatement", resourceCulture);
            }
        }
        
        internal static string DropTemporaryDatabaseIfExist {
            get {
                return ResourceManager.GetString("DropTemporaryDatabaseIfExist", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorDuringCompare {
            get {
                return ResourceManager.GetString("ErrorDuringCompare", resourceCulture);
            }
        }
        
        internal static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        internal static string ExceptionMessage {
            get {
                return ResourceManager.GetString("ExceptionMessage", resourceCulture);
            }
        }
        
        internal static string ExcludeDescription {
            get {
                return ResourceManager.GetString("ExcludeDescription", resourceCulture);
            }
        }
        
        internal static string ExportDatasource {
            get {
                return ResourceManager.GetString("ExportDatasource", resourceCulture);
            }
        }
        
        internal static string ExportToScriptFolderFailed {
            get {
                return ResourceManager.GetString("ExportToScriptFolderFailed", resourceCulture);
            }
        }
        
        internal static string ExportToSnapshotFailed {
            get {
                return ResourceManager.GetString("ExportToSnapshotFailed", resourceCulture);
            }
        }
        
        internal static string FailedToLoadFolderMapping {
            get {
                return ResourceManager.GetString("FailedToLoadFolderMapping", resourceCulture);
            }
        }
        
        internal static string FailedToLoadObjectsFilterSettings {
            get {
                return ResourceManager.GetString("FailedToLoadObjectsFilterSettings", resourceCulture);
            }
        }
        
        internal static string FolderMappingFile1 {
            get {
                return ResourceManager.GetString("FolderMappingFile1", resourceCulture);
            }
        }
        
        internal static string FolderMappingFile2 {
            get {
                return ResourceManager.GetString("FolderMappingFile2", resourceCulture);
            }
        }
        
        internal static string GeneralSyncOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("GeneralSyncOptionsDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string GetSourcesByLabel1 {
            get {
                return ResourceManager.GetString("GetSourcesByLabel1", resourceCulture);
            }
        }
        
        internal static string GetSourcesByLabel2 {
            get {
                return ResourceManager.GetString("GetSourcesByLabel2", resourceCulture);
            }
        }
        
        internal static string IgnoreGeneralOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("IgnoreGeneralOptionsDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string IgnoreTableOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("IgnoreTableOptionsDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string IncludeDescription {
            get {
                return ResourceManager.GetString("IncludeDescription", resourceCulture);
            }
        }
        
        internal static string LegalDesc {
            get {
                return ResourceManager.GetString("LegalDesc", resourceCulture);
            }
        }
        
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        internal static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        internal static string ManageOwnersDesc {
            get {
                return ResourceManager.GetString("ManageOwnersDesc", resourceCulture);
            }
        }
        
        internal static string MSSCCICompliantNotSupported {
            get {
                return ResourceManager.GetString("MSSCCICompliantNotSupported", resourceCulture);
            }
        }
        
        internal static string NoObjectsToSynchronize {
            get {
                return ResourceManager.GetString("NoObjectsToSynchronize", resourceCulture);
            }
        }
        
        internal static string NoOutputEncoding {
            get {
                return ResourceManager.GetString("NoOutputEncoding", resourceCulture);
            }
        }
        
        internal static string ObjectsToSynchronize {
            get {
                return ResourceManager.GetString("ObjectsToSynchronize", resourceCulture);
            }
        }
        
        internal static string ObjectsToSynchronizeDefaultValueHelp {
            get {
                return ResourceManager.GetString("ObjectsToSynchronizeDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string OneOfFourSwitchesMustBeSpecified {
            get {
                return ResourceManager.GetString("OneOfFourSwitchesMustBeSpecified", resourceCulture);
            }
        }
        
        internal static string OutputFormat {
            get {
                return ResourceManager.GetString("OutputFormat", resourceCulture);
            }
        }
        
        internal static string OutputFormat2 {
            get {
                return ResourceManager.GetString("OutputFormat2", resourceCulture);
            }
        }
        
        internal static string OutputParsedOptions {
            get {
                return ResourceManager.GetString("OutputParsedOptions", resourceCulture);
            }
        }
        
        internal static string OverrideExistingFile {
            get {
                return ResourceManager.GetString("OverrideExistingFile", resourceCulture);
            }
        }
        
        internal static string OwnerMappingFileNotFound {
            get {
                return ResourceManager.GetString("OwnerMappingFileNotFound", resourceCulture);
            }
        }
        
        internal static string OwnersMappingHasInvalidFormat {
            get {
                return ResourceManager.GetString("OwnersMappingHasInvalidFormat", resourceCulture);
            }
        }
        
        internal static string PrintHelpMessager {
            get {
                return ResourceManager.GetString("PrintHelpMessager", resourceCulture);
            }
        }
        
        internal static string PrintSuppressedMessages {
            get {
                return ResourceManager.GetString("PrintSuppressedMessages", resourceCulture);
            }
        }
        
        internal static string ProfileHasInvalidFormat {
            get {
                return ResourceManager.GetString("ProfileHasInvalidFormat", resourceCulture);
            }
        }
        
        internal static string ProfileNotFound {
            get {
                return ResourceManager.GetString("ProfileNotFound", resourceCulture);
            }
        }
        
        internal static string ProfilingMode {
            get {
                return ResourceManager.GetString("ProfilingMode", resourceCulture);
            }
        }
        
        internal static string ProjectFileNotFound {
            get {
                return ResourceManager.GetString("ProjectFileNotFound", resourceCulture);
            }
        }
        
        internal static string ProjectFilePath {
            get {
                return ResourceManager.GetString("ProjectFilePath", resourceCulture);
            }
        }
        
        internal static string ReadingArgumentFile {
            get {
                return ResourceManager.GetString("ReadingArgumentFile", resourceCulture);
            }
        }
        
        internal static string RedirectConsoleOutput {
            get {
                return ResourceManager.GetString("RedirectConsoleOutput", resourceCulture);
            }
        }
        
        internal static string ReportOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("ReportOptionsDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string ReportWasSuccessfullyGenerated {
            get {
                return ResourceManager.GetString("ReportWasSuccessfullyGenerated", resourceCulture);
            }
        }
        
        internal static string SafeMode {
            get {
                return ResourceManager.GetString("SafeMode", resourceCulture);
            }
        }
        
        internal static string SavingTheContentTo {
            get {
                return ResourceManager.GetString("SavingTheContentTo", resourceCulture);
            }
        }
        
        internal static string ScriptExecutionWasFailed {
            get {
                return ResourceManager.GetString("ScriptExecutionWasFailed", resourceCulture);
            }
        }
        
        internal static string ScriptFolder1 {
            get {
                return ResourceManager.GetString("ScriptFolder1", resourceCulture);
            }
        }
        
        internal static string ScriptFolder2 {
            get {
                return ResourceManager.GetString("ScriptFolder2", resourceCulture);
            }
        }
        
        internal static string ScriptFormatDefaultValueHelp {
            get {
                return ResourceManager.GetString("ScriptFormatDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string ScriptWasSuccessfullyExecuted {
            get {
                return ResourceManager.GetString("ScriptWasSuccessfullyExecuted", resourceCulture);
            }
        }
        
        internal static string ScriptWasSuccessfullyGeneratedAndSavedTo {
            get {
                return ResourceManager.GetString("ScriptWasSuccessfullyGeneratedAndSavedTo", resourceCulture);
            }
        }
        
        internal static string SelectionProfilePath {
            get {
                return ResourceManager.GetString("SelectionProfilePath", resourceCulture);
            }
        }
        
        internal static string SetEncoding {
            get {
                return ResourceManager.GetString("SetEncoding", resourceCulture);
            }
        }
        
        internal static string SetOfStructSynchronizationOptions {
            get {
                return ResourceManager.GetString("SetOfStructSynchronizationOptions", resourceCulture);
            }
        }
        
        internal static string SnapshotCreated {
            get {
                return ResourceManager.GetString("SnapshotCreated", resourceCulture);
            }
        }
        
        internal static string SomeFilesInFolderAreReadOnly {
            get {
                return ResourceManager.GetString("SomeFilesInFolderAreReadOnly", resourceCulture);
            }
        }
        
        internal static string SourceControlDriverNotFound {
            get {
                return ResourceManager.GetString("SourceControlDriverNotFound", resourceCulture);
            }
        }
        
        internal static string SourceControlFolder1 {
            get {
                return ResourceManager.GetString("SourceControlFolder1", resourceCulture);
            }
        }
        
        internal static string SourceControlFolder2 {
            get {
                return ResourceManager.GetString("SourceControlFolder2", resourceCulture);
            }
        }
        
        internal static string SourceControlNotAvailableNow {
            get {
                return ResourceManager.GetString("SourceControlNotAvailableNow", resourceCulture);
            }
        }
        
        internal static string SourceControlPassword1 {
            get {
                return ResourceManager.GetString("SourceControlPassword1", resourceCulture);
            }
        }
        
        internal static string SourceControlPassword2 {
            get {
                return ResourceManager.GetString("SourceControlPassword2", resourceCulture);
            }
        }
        
        internal static string SourceControlProject1 {
            get {
                return ResourceManager.GetString("SourceControlProject1", resourceCulture);
            }
        }
        
        internal static string SourceControlProject2 {
            get {
                return ResourceManager.GetString("SourceControlProject2", resourceCulture);
            }
        }
        
        internal static string SourceControlProjectNotFound {
            get {
                return ResourceManager.GetString("SourceControlProjectNotFound", resourceCulture);
            }
        }
        
        internal static string SourceControlRepository1 {
            get {
                return ResourceManager.GetString("SourceControlRepository1", resourceCulture);
            }
        }
        
        internal static string SourceControlRepository2 {
            get {
                return ResourceManager.GetString("SourceControlRepository2", resourceCulture);
            }
        }
        
        internal static string SourceControlServer1 {
            get {
                return ResourceManager.GetString("SourceControlServer1", resourceCulture);
            }
        }
        
        internal static string SourceControlServer2 {
            get {
                return ResourceManager.GetString("SourceControlServer2", resourceCulture);
            }
        }
        
        internal static string SourceControlSyncComments {
            get {
                return ResourceManager.GetString("SourceControlSyncComments", resourceCulture);
            }
        }
        
        internal static string SourceControlSyncLabel {
            get {
                return ResourceManager.GetString("SourceControlSyncLabel", resourceCulture);
            }
        }
        
        internal static string SourceControlType1 {
            get {
                return ResourceManager.GetString("SourceControlType1", resourceCulture);
            }
        }
        
        internal static string SourceControlType2 {
            get {
                return ResourceManager.GetString("SourceControlType2", resourceCulture);
            }
        }
        
        internal static string SourceControlUser1 {
            get {
                return ResourceManager.GetString("SourceControlUser1", resourceCulture);
            }
        }
        
        internal static string SourceControlUser2 {
            get {
                return ResourceManager.GetString("SourceControlUser2", resourceCulture);
            }
        }
        
        internal static string StructureIfOmitted {
            get {
                return ResourceManager.GetString("StructureIfOmitted", resourceCulture);
            }
        }
        
        internal static string StructureSyncOptionsDefaultValueHelp {
            get {
                return ResourceManager.GetString("StructureSyncOptionsDefaultValueHelp", resourceCulture);
            }
        }
        
        internal static string SwitchesMustBeSpecified {
            get {
                return ResourceManager.GetString("SwitchesMustBeSpecified", resourceCulture);
            }
        }
        
        internal static string SwitchHasIncorrectValue {
            get {
                return ResourceManager.GetString("SwitchHasIncorrectValue", resourceCulture);
            }
        }
        
        internal static string SwitchIsNotApplicableSFSC {
            get {
                return ResourceManager.GetString("SwitchIsNotApplicableSFSC", resourceCulture);
            }
        }
        
        internal static string SwitchIsNotCompatibleWithDatasource {
            get {
                return ResourceManager.GetString("SwitchIsNotCompatibleWithDatasource", resourceCulture);
            }
        }
        
        internal static string SwitchMayNotBeUsedAlongWithSwitch {
            get {
                return ResourceManager.GetString("SwitchMayNotBeUsedAlongWithSwitch", resourceCulture);
            }
        }
        
        internal static string SwitchMustBeSpecified {
            get {
                return ResourceManager.GetString("SwitchMustBeSpecified", resourceCulture);
            }
        }
        
        internal static string SwitchMustBeSpecifiedSFSC {
            get {
                return ResourceManager.GetString("SwitchMustBeSpecifiedSFSC", resourceCulture);
            }
        }
        
        internal static string SwitchMustBeUsedWithSwitch {
            get {
                return ResourceManager.GetString("SwitchMustBeUsedWithSwitch", resourceCulture);
            }
        }
        
        internal static string SwitchOverridesProjectAndTypes {
            get {
                return ResourceManager.GetString("SwitchOverridesProjectAndTypes", resourceCulture);
            }
        }
        
        internal static string SwitchOverridesSelection {
            get {
                return ResourceManager.GetString("SwitchOverridesSelection", resourceCulture);
            }
        }
        
        internal static string SwitchRequiresIntValue {
            get {
                return ResourceManager.GetString("SwitchRequiresIntValue", resourceCulture);
            }
        }
        
        internal static string SwitchRequiresNoValue {
            get {
                return ResourceManager.GetString("SwitchRequiresNoValue", resourceCulture);
            }
        }
        
        internal static string SwitchRequiresValue {
            get {
                return ResourceManager.GetString("SwitchRequiresValue", resourceCulture);
            }
        }
        
        internal static string SwitchWillOverrideSwitch {
            get {
                return ResourceManager.GetString("SwitchWillOverrideSwitch", resourceCulture);
            }
        }
        
        internal static string SynchronizationFailed {
            get {
                return ResourceManager.GetString("SynchronizationFailed", resourceCulture);
            }
        }
        
        internal static string SynchronizationNotSupportedIfBackup {
            get {
                return ResourceManager.GetString("SynchronizationNotSupportedIfBackup", resourceCulture);
            }
        }
        
        internal static string SynchronizationNotSupportedIfSourceControl {
            get {
                return ResourceManager.GetString("SynchronizationNotSupportedIfSourceControl", resourceCulture);
            }
        }
        
        internal static string SynchronizationSucceeded {
            get {
                return ResourceManager.GetString("SynchronizationSucceeded", resourceCulture);
            }
        }
        
        internal static string TimeTrace {
            get {
                return ResourceManager.GetString("TimeTrace", resourceCulture);
            }
        }
        
        internal static string TreatAsExclude {
            get {
                return ResourceManager.GetString("TreatAsExclude", resourceCulture);
            }
        }
        
        internal static string TsqlIfOmitted {
            get {
                return ResourceManager.GetString("TsqlIfOmitted", resourceCulture);
            }
        }
        
        internal static string UnexpectedSwitchType {
            get {
                return ResourceManager.GetString("UnexpectedSwitchType", resourceCulture);
            }
        }
        
        internal static string UnicodeIfOmitted {
            get {
                return ResourceManager.GetString("UnicodeIfOmitted", resourceCulture);
            }
        }
        
        internal static string UnknownSwitch {
            get {
                return ResourceManager.GetString("UnknownSwitch", resourceCulture);
            }
        }
        
        internal static string UnrecognizedValue {
            get {
                return ResourceManager.GetString("UnrecognizedValue", resourceCulture);
            }
        }
        
        internal static string UnregisteredCopy {
            get {
                return ResourceManager.GetString("UnregisteredCopy", resourceCulture);
            }
        }
        
        internal static string UseFKey {
            get {
                return ResourceManager.GetString("UseFKey", resourceCulture);
            }
        }
        
        internal static string UseSDDKey {
            get {
                return ResourceManager.GetString("UseSDDKey", resourceCulture);
            }
        }
        
        internal static string UseSourceControlIntegration {
            get {
                return ResourceManager.GetString("UseSourceControlIntegration", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string XmlFileWithOptions {
            get {
                return ResourceManager.GetString("XmlFileWithOptions", resourceCulture);
            }
        }
    }
}
