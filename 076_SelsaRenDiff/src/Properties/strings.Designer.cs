namespace SelsaRen.Diff.Properties {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal strings() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Diff.Properties.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Aborted because cancel pressed.
        /// </summary>
        internal static string AbortedBecauseCancelPressed {
            get {
                return ResourceManager.GetString("AbortedBecauseCancelPressed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backing up database.
        /// </summary>
        internal static string BackingUpDatabase {
            get {
                return ResourceManager.GetString("BackingUpDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Both subobjects are null.
        /// </summary>
        internal static string BothSubobjectsAreNull {
            get {
                return ResourceManager.GetString("BothSubobjectsAreNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cant decrypt password for {0} {1}.
        /// </summary>
        internal static string CantDecryptPasswordFor {
            get {
                return ResourceManager.GetString("CantDecryptPasswordFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Collection item need to have name.
        /// </summary>
        internal static string CollectionItemNeedToHaveName {
            get {
                return ResourceManager.GetString("CollectionItemNeedToHaveName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Comparing {0}.
        /// </summary>
        internal static string Comparing {
            get {
                return ResourceManager.GetString("Comparing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Comparing objects.
        /// </summary>
        internal static string ComparingObjects {
            get {
                return ResourceManager.GetString("ComparingObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        internal static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connecting dotted.
        /// </summary>
        internal static string ConnectingDotted {
            get {
                return ResourceManager.GetString("ConnectingDotted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not read selection profile.
        /// </summary>
        internal static string CouldNotReadSelectionProfile {
            get {
                return ResourceManager.GetString("CouldNotReadSelectionProfile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        internal static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dependent objects checked.
        /// </summary>
        internal static string DependentObjectsChecked {
            get {
                return ResourceManager.GetString("DependentObjectsChecked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error during open file {0}.
        /// </summary>
        internal static string ErrorDuringOpenFile {
            get {
                return ResourceManager.GetString("ErrorDuringOpenFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Executing post processing script.
        /// </summary>
        internal static string ExecutingPostProcessingScript {
            get {
                return ResourceManager.GetString("ExecutingPostProcessingScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Executing pre processing script.
        /// </summary>
        internal static string ExecutingPreProcessingScript {
            get {
                return ResourceManager.GetString("ExecutingPreProcessingScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Executing script.
        /// </summary>
        internal static string ExecutingScript {
            get {
                return ResourceManager.GetString("ExecutingScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filling catalog.
        /// </summary>
        internal static string FillingCatalog {
            get {
                return ResourceManager.GetString("FillingCatalog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generating sync script.
        /// </summary>
        internal static string GeneratingSyncScript {
            get {
                return ResourceManager.GetString("GeneratingSyncScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation xml report finished.
        /// </summary>
        internal static string GenerationXmlReportFinished {
            get {
                return ResourceManager.GetString("GenerationXmlReportFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation xml report for {0}.
        /// </summary>
        internal static string GenerationXmlReportFor {
            get {
                return ResourceManager.GetString("GenerationXmlReportFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation xml report time {0}.
        /// </summary>
        internal static string GenerationXmlReportTime {
            get {
                return ResourceManager.GetString("GenerationXmlReportTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incorrect index value in core databases.
        /// </summary>
        internal static string IncorrectIndexValueInCoreDatabases {
            get {
                return ResourceManager.GetString("IncorrectIndexValueInCoreDatabases", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incorrect switch case.
        /// </summary>
        internal static string IncorrectSwitchCase {
            get {
                return ResourceManager.GetString("IncorrectSwitchCase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert author name.
        /// </summary>
        internal static string InsertAuthorName {
            get {
                return ResourceManager.GetString("InsertAuthorName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid format of snapshot file.
        /// </summary>
        internal static string InvalidFormatOfSnapshotFile {
            get {
                return ResourceManager.GetString("InvalidFormatOfSnapshotFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid snapshot file.
        /// </summary>
        internal static string InvalidSnapshotFile {
            get {
                return ResourceManager.GetString("InvalidSnapshotFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Investigation dependencies.
        /// </summary>
        internal static string InvestigationDependencies {
            get {
                return ResourceManager.GetString("InvestigationDependencies", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Killing all active connections.
        /// </summary>
        internal static string KillingAllActiveConnections {
            get {
                return ResourceManager.GetString("KillingAllActiveConnections", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to List reloaded {0}.
        /// </summary>
        internal static string ListReloaded {
            get {
                return ResourceManager.GetString("ListReloaded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Matching {0}.
        /// </summary>
        internal static string Matching {
            get {
                return ResourceManager.GetString("Matching", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Matching objects dotted.
        /// </summary>
        internal static string MatchingObjectsDotted {
            get {
                return ResourceManager.GetString("MatchingObjectsDotted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Metadata reloading have been finished.
        /// </summary>
        internal static string MetadataReloadingHaveBeenFinished {
            get {
                return ResourceManager.GetString("MetadataReloadingHaveBeenFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Missing master object.
        /// </summary>
        internal static string MissingMasterObject {
            get {
                return ResourceManager.GetString("MissingMasterObject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Missing target object.
        /// </summary>
        internal static string MissingTargetObject {
            get {
                return ResourceManager.GetString("MissingTargetObject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New project.
        /// </summary>
        internal static string NewProject {
            get {
                return ResourceManager.GetString("NewProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Objects are not compared yet {0}.
        /// </summary>
        internal static string ObjectsAreNotComparedYet {
            get {
                return ResourceManager.GetString("ObjectsAreNotComparedYet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Objects have been compared.
        /// </summary>
        internal static string ObjectsHaveBeenCompared {
            get {
                return ResourceManager.GetString("ObjectsHaveBeenCompared", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Option does not exist {0}.
        /// </summary>
        internal static string OptionDoesNotExist {
            get {
                return ResourceManager.GetString("OptionDoesNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Owner.
        /// </summary>
        internal static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parsing dependencies in {0}.
        /// </summary>
        internal static string ParsingDependenciesIn {
            get {
                return ResourceManager.GetString("ParsingDependenciesIn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path to the assembly file is not recognized.
        /// </summary>
        internal static string PathToTheAssemblyFileIsNotRecognized {
            get {
                return ResourceManager.GetString("PathToTheAssemblyFileIsNotRecognized", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile has invalid format.
        /// </summary>
        internal static string ProfileHasInvalidFormat {
            get {
                return ResourceManager.GetString("ProfileHasInvalidFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project filter struct {0}.
        /// </summary>
        internal static string ProjectFilterStruct {
            get {
                return ResourceManager.GetString("ProjectFilterStruct", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property check all before compare not supported.
        /// </summary>
        internal static string PropertyCheckAllBeforeCompareNotSupported {
            get {
                return ResourceManager.GetString("PropertyCheckAllBeforeCompareNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloaded metadata from backup {0}.
        /// </summary>
        internal static string ReloadedMetadataFromBackup {
            get {
                return ResourceManager.GetString("ReloadedMetadataFromBackup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloaded metadata from live db {0}.
        /// </summary>
        internal static string ReloadedMetadataFromLiveDb {
            get {
                return ResourceManager.GetString("ReloadedMetadataFromLiveDb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloaded metadata from snapshot {0}.
        /// </summary>
        internal static string ReloadedMetadataFromSnapshot {
            get {
                return ResourceManager.GetString("ReloadedMetadataFromSnapshot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloading {0}.
        /// </summary>
        internal static string Reloading {
            get {
                return ResourceManager.GetString("Reloading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloading db metadata started.
        /// </summary>
        internal static string ReloadingDbMetadataStarted {
            get {
                return ResourceManager.GetString("ReloadingDbMetadataStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloading metadata for {0}.
        /// </summary>
        internal static string ReloadingMetadataFor {
            get {
                return ResourceManager.GetString("ReloadingMetadataFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloading started {0}.
        /// </summary>
        internal static string ReloadingStarted {
            get {
                return ResourceManager.GetString("ReloadingStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reloading users schemas.
        /// </summary>
        internal static string ReloadingUsersSchemas {
            get {
                return ResourceManager.GetString("ReloadingUsersSchemas", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restoring database.
        /// </summary>
        internal static string RestoringDatabase {
            get {
                return ResourceManager.GetString("RestoringDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rollback script description.
        /// </summary>
        internal static string RollbackScriptDescription {
            get {
                return ResourceManager.GetString("RollbackScriptDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schema.
        /// </summary>
        internal static string Schema {
            get {
                return ResourceManager.GetString("Schema", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schema synchronization script for objects.
        /// </summary>
        internal static string SchemaSynchronizationScriptForObjects {
            get {
                return ResourceManager.GetString("SchemaSynchronizationScriptForObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script execution finished.
        /// </summary>
        internal static string ScriptExecutionFinished {
            get {
                return ResourceManager.GetString("ScriptExecutionFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script execution started.
        /// </summary>
        internal static string ScriptExecutionStarted {
            get {
                return ResourceManager.GetString("ScriptExecutionStarted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script execution time {0}.
        /// </summary>
        internal static string ScriptExecutionTime {
            get {
                return ResourceManager.GetString("ScriptExecutionTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching and checking dependent objects.
        /// </summary>
        internal static string SearchingAndCheckingDependentObjects {
            get {
                return ResourceManager.GetString("SearchingAndCheckingDependentObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snapshot file does not have hash.
        /// </summary>
        internal static string SnapshotFileDoesNotHaveHash {
            get {
                return ResourceManager.GetString("SnapshotFileDoesNotHaveHash", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snapshot file has incorrect hash value.
        /// </summary>
        internal static string SnapshotFileHasIncorrectHashValue {
            get {
                return ResourceManager.GetString("SnapshotFileHasIncorrectHashValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Snapshot file has incorrect header.
        /// </summary>
        internal static string SnapshotFileHasIncorrectHeader {
            get {
                return ResourceManager.GetString("SnapshotFileHasIncorrectHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sorting dependencies.
        /// </summary>
        internal static string SortingDependencies {
            get {
                return ResourceManager.GetString("SortingDependencies", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Switching database to multi user state.
        /// </summary>
        internal static string SwitchingDatabaseToMultiUserState {
            get {
                return ResourceManager.GetString("SwitchingDatabaseToMultiUserState", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Switching database to single user state.
        /// </summary>
        internal static string SwitchingDatabaseToSingleUserState {
            get {
                return ResourceManager.GetString("SwitchingDatabaseToSingleUserState", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronization script for.
        /// </summary>
        internal static string SynchronizationScriptFor {
            get {
                return ResourceManager.GetString("SynchronizationScriptFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronization skipped for {0}.
        /// </summary>
        internal static string SynchronizationSkippedFor {
            get {
                return ResourceManager.GetString("SynchronizationSkippedFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronizing {0}.
        /// </summary>
        internal static string Synchronizing {
            get {
                return ResourceManager.GetString("Synchronizing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronizing2.
        /// </summary>
        internal static string Synchronizing2 {
            get {
                return ResourceManager.GetString("Synchronizing2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This is not struct mode profile.
        /// </summary>
        internal static string ThisIsNotStructModeProfile {
            get {
                return ResourceManager.GetString("ThisIsNotStructModeProfile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to load snapshot {0}.
        /// </summary>
        internal static string UnableToLoadSnapshot {
            get {
                return ResourceManager.GetString("UnableToLoadSnapshot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown data source type.
        /// </summary>
        internal static string UnknownDataSourceType {
            get {
                return ResourceManager.GetString("UnknownDataSourceType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Users schemas list reloaded.
        /// </summary>
        internal static string UsersSchemasListReloaded {
            get {
                return ResourceManager.GetString("UsersSchemasListReloaded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Using of uninitialized on compare delegate.
        /// </summary>
        internal static string UsingOfUninitializedOnCompareDelegate {
            get {
                return ResourceManager.GetString("UsingOfUninitializedOnCompareDelegate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wrong project structure.
        /// </summary>
        internal static string WrongProjectStructure {
            get {
                return ResourceManager.GetString("WrongProjectStructure", resourceCulture);
            }
        }
    }
}
