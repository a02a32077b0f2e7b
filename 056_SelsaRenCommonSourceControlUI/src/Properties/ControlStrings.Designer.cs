namespace SelsaRen.Common.SourceControl.UI.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ControlStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ControlStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.SourceControl.UI.Properties.ControlStrings", typeof(ControlStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static string ActionsInSequence {
            get {
                return ResourceManager.GetString("ActionsInSequence", resourceCulture);
            }
        }
        
        internal static string AddOwnerMapping {
            get {
                return ResourceManager.GetString("AddOwnerMapping", resourceCulture);
            }
        }
        
        internal static string AddWithEncryption {
            get {
                return ResourceManager.GetString("AddWithEncryption", resourceCulture);
            }
        }
        
        internal static string AllFilterConditionsShouldBeNotEmpty {
            get {
                return ResourceManager.GetString("AllFilterConditionsShouldBeNotEmpty", resourceCulture);
            }
        }
        
        internal static string AllowsForASubsetOf {
            get {
                return ResourceManager.GetString("AllowsForASubsetOf", resourceCulture);
            }
        }
        
        internal static string ApplyFilter {
            get {
                return ResourceManager.GetString("ApplyFilter", resourceCulture);
            }
        }
        
        internal static string Arguments {
            get {
                return ResourceManager.GetString("Arguments", resourceCulture);
            }
        }
        
        internal static string AssociateColumns {
            get {
                return ResourceManager.GetString("AssociateColumns", resourceCulture);
            }
        }
        
        internal static string AssociateColumnsDesc {
            get {
                return ResourceManager.GetString("AssociateColumnsDesc", resourceCulture);
            }
        }
        
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        internal static string BitwiseSet {
            get {
                return ResourceManager.GetString("BitwiseSet", resourceCulture);
            }
        }
        
        internal static string CheckAll {
            get {
                return ResourceManager.GetString("CheckAll", resourceCulture);
            }
        }
        
        internal static string CheckedOnly {
            get {
                return ResourceManager.GetString("CheckedOnly", resourceCulture);
            }
        }
        
        internal static string CheckForObjectExistence {
            get {
                return ResourceManager.GetString("CheckForObjectExistence", resourceCulture);
            }
        }
        
        internal static string CheckSelected {
            get {
                return ResourceManager.GetString("CheckSelected", resourceCulture);
            }
        }
        
        internal static string ChooseDatabasePlease {
            get {
                return ResourceManager.GetString("ChooseDatabasePlease", resourceCulture);
            }
        }
        
        internal static string ChooseObjectTypes {
            get {
                return ResourceManager.GetString("ChooseObjectTypes", resourceCulture);
            }
        }
        
        internal static string ChooseToCompare {
            get {
                return ResourceManager.GetString("ChooseToCompare", resourceCulture);
            }
        }
        
        internal static string ClearFilter {
            get {
                return ResourceManager.GetString("ClearFilter", resourceCulture);
            }
        }
        
        internal static string CodesCheckAll {
            get {
                return ResourceManager.GetString("CodesCheckAll", resourceCulture);
            }
        }
        
        internal static string CodesCheckSelected {
            get {
                return ResourceManager.GetString("CodesCheckSelected", resourceCulture);
            }
        }
        
        internal static string CodesSelectAll {
            get {
                return ResourceManager.GetString("CodesSelectAll", resourceCulture);
            }
        }
        
        internal static string CodesUnCheckAll {
            get {
                return ResourceManager.GetString("CodesUnCheckAll", resourceCulture);
            }
        }
        
        internal static string CodesUnCheckSelected {
            get {
                return ResourceManager.GetString("CodesUnCheckSelected", resourceCulture);
            }
        }
        
        internal static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        internal static string CollapseAllGroups {
            get {
                return ResourceManager.GetString("CollapseAllGroups", resourceCulture);
            }
        }
        
        internal static string ColorSchemeOption {
            get {
                return ResourceManager.GetString("ColorSchemeOption", resourceCulture);
            }
        }
        
        internal static string ColorSchemeOptionDesc {
            get {
                return ResourceManager.GetString("ColorSchemeOptionDesc", resourceCulture);
            }
        }
        
        internal static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        internal static string CommentsDesc {
            get {
                return ResourceManager.GetString("CommentsDesc", resourceCulture);
            }
        }
        
        internal static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        internal static string CommonObjectTypes {
            get {
                return ResourceManager.GetString("CommonObjectTypes", resourceCulture);
            }
        }
        
        internal static string ComparedColon {
            get {
                return ResourceManager.GetString("ComparedColon", resourceCulture);
            }
        }
        
        internal static string CompareNow {
            get {
                return ResourceManager.GetString("CompareNow", resourceCulture);
            }
        }
        
        internal static string CompareObjectsOwnedBy {
            get {
                return ResourceManager.GetString("CompareObjectsOwnedBy", resourceCulture);
            }
        }
        
        internal static string CreateSynchronizationScript {
            get {
                return ResourceManager.GetString("CreateSynchronizationScript", resourceCulture);
            }
        }
        
        internal static string CreateVsAlter {
            get {
                return ResourceManager.GetString("CreateVsAlter", resourceCulture);
            }
        }
        
        internal static string CurrentUser {
            get {
                return ResourceManager.GetString("CurrentUser", resourceCulture);
            }
        }
        
        internal static string Database1 {
            get {
                return ResourceManager.GetString("Database1", resourceCulture);
            }
        }
        
        internal static string DatabaseConfiguration {
            get {
                return ResourceManager.GetString("DatabaseConfiguration", resourceCulture);
            }
        }
        
        internal static string DateAndTime {
            get {
                return ResourceManager.GetString("DateAndTime", resourceCulture);
            }
        }
        
        internal static string DateAndTimeDesc {
            get {
                return ResourceManager.GetString("DateAndTimeDesc", resourceCulture);
            }
        }
        
        internal static string DEFAULT_GIT_BRANCH {
            get {
                return ResourceManager.GetString("DEFAULT_GIT_BRANCH", resourceCulture);
            }
        }
        
        internal static string DEFAULT_MERCURIAL_BRANCH {
            get {
                return ResourceManager.GetString("DEFAULT_MERCURIAL_BRANCH", resourceCulture);
            }
        }
        
        internal static string DefaultFolderOption {
            get {
                return ResourceManager.GetString("DefaultFolderOption", resourceCulture);
            }
        }
        
        internal static string DefaultFolderOptionDesc {
            get {
                return ResourceManager.GetString("DefaultFolderOptionDesc", resourceCulture);
            }
        }
        
        internal static string DeleteOwnerMapping {
            get {
                return ResourceManager.GetString("DeleteOwnerMapping", resourceCulture);
            }
        }
        
        internal static string Dependencies {
            get {
                return ResourceManager.GetString("Dependencies", resourceCulture);
            }
        }
        
        internal static string DependentObjectsColon {
            get {
                return ResourceManager.GetString("DependentObjectsColon", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string Destination {
            get {
                return ResourceManager.GetString("Destination", resourceCulture);
            }
        }
        
        internal static string DestinationDataSourceColon {
            get {
                return ResourceManager.GetString("DestinationDataSourceColon", resourceCulture);
            }
        }
        
        internal static string DestinationDataSourceDesc2 {
            get {
                return ResourceManager.GetString("DestinationDataSourceDesc2", resourceCulture);
            }
        }
        
        internal static string DestinationOnly {
            get {
                return ResourceManager.GetString("DestinationOnly", resourceCulture);
            }
        }
        
        internal static string Difference {
            get {
                return ResourceManager.GetString("Difference", resourceCulture);
            }
        }
        
        internal static string DifferenceType {
            get {
                return ResourceManager.GetString("DifferenceType", resourceCulture);
            }
        }
        
        internal static string DifferenceViewerOption {
            get {
                return ResourceManager.GetString("DifferenceViewerOption", resourceCulture);
            }
        }
        
        internal static string DifferenceViewerOptionDesc {
            get {
                return ResourceManager.GetString("DifferenceViewerOptionDesc", resourceCulture);
            }
        }
        
        internal static string Different {
            get {
                return ResourceManager.GetString("Different", resourceCulture);
            }
        }
        
        internal static string DisableDDLTriggers {
            get {
                return ResourceManager.GetString("DisableDDLTriggers", resourceCulture);
            }
        }
        
        internal static string EditionNoticePro {
            get {
                return ResourceManager.GetString("EditionNoticePro", resourceCulture);
            }
        }
        
        internal static string Encryption {
            get {
                return ResourceManager.GetString("Encryption", resourceCulture);
            }
        }
        
        internal static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }
        
        internal static string ExcludeAlways {
            get {
                return ResourceManager.GetString("ExcludeAlways", resourceCulture);
            }
        }
        
        internal static string ExcludeOnlyIfDifferentFromConnected {
            get {
                return ResourceManager.GetString("ExcludeOnlyIfDifferentFromConnected", resourceCulture);
            }
        }
        
        internal static string ExcludeOnlyIfDifferentFromDbo {
            get {
                return ResourceManager.GetString("ExcludeOnlyIfDifferentFromDbo", resourceCulture);
            }
        }
        
        internal static string ExcludeOwners {
            get {
                return ResourceManager.GetString("ExcludeOwners", resourceCulture);
            }
        }
        
        internal static string Executable {
            get {
                return ResourceManager.GetString("Executable", resourceCulture);
            }
        }
        
        internal static string ExistenceChecking {
            get {
                return ResourceManager.GetString("ExistenceChecking", resourceCulture);
            }
        }
        
        internal static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        internal static string ExpandAllGroups {
            get {
                return ResourceManager.GetString("ExpandAllGroups", resourceCulture);
            }
        }
        
        internal static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        internal static string ExportDataSource {
            get {
                return ResourceManager.GetString("ExportDataSource", resourceCulture);
            }
        }
        
        internal static string ExportDataSource2 {
            get {
                return ResourceManager.GetString("ExportDataSource2", resourceCulture);
            }
        }
        
        internal static string ExportFolder {
            get {
                return ResourceManager.GetString("ExportFolder", resourceCulture);
            }
        }
        
        internal static string ExportFolderDesc {
            get {
                return ResourceManager.GetString("ExportFolderDesc", resourceCulture);
            }
        }
        
        internal static string FILE_PROTOCOL {
            get {
                return ResourceManager.GetString("FILE_PROTOCOL", resourceCulture);
            }
        }
        
        internal static string FILE_SLASH {
            get {
                return ResourceManager.GetString("FILE_SLASH", resourceCulture);
            }
        }
        
        internal static string FilterEditorFor {
            get {
                return ResourceManager.GetString("FilterEditorFor", resourceCulture);
            }
        }
        
        internal static string Grid {
            get {
                return ResourceManager.GetString("Grid", resourceCulture);
            }
        }
        
        internal static string GroupByType {
            get {
                return ResourceManager.GetString("GroupByType", resourceCulture);
            }
        }
        
        internal static string HTTP_PROTOCOL {
            get {
                return ResourceManager.GetString("HTTP_PROTOCOL", resourceCulture);
            }
        }
        
        internal static string HTTPS_PROTOCOL {
            get {
                return ResourceManager.GetString("HTTPS_PROTOCOL", resourceCulture);
            }
        }
        
        internal static string IgnoreAnsiOptions {
            get {
                return ResourceManager.GetString("IgnoreAnsiOptions", resourceCulture);
            }
        }
        
        internal static string IgnoreAnsiOptionsDesc {
            get {
                return ResourceManager.GetString("IgnoreAnsiOptionsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreAnsiPadding {
            get {
                return ResourceManager.GetString("IgnoreAnsiPadding", resourceCulture);
            }
        }
        
        internal static string IgnoreAnsiPaddingDesc {
            get {
                return ResourceManager.GetString("IgnoreAnsiPaddingDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreAscDescForIndexColumns {
            get {
                return ResourceManager.GetString("IgnoreAscDescForIndexColumns", resourceCulture);
            }
        }
        
        internal static string IgnoreAscDescForIndexColumnsDesc {
            get {
                return ResourceManager.GetString("IgnoreAscDescForIndexColumnsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreAuthorization {
            get {
                return ResourceManager.GetString("IgnoreAuthorization", resourceCulture);
            }
        }
        
        internal static string IgnoreAuthorizationDesc {
            get {
                return ResourceManager.GetString("IgnoreAuthorizationDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreBoundRulesDefaults {
            get {
                return ResourceManager.GetString("IgnoreBoundRulesDefaults", resourceCulture);
            }
        }
        
        internal static string IgnoreBoundRulesDefaultsDesc {
            get {
                return ResourceManager.GetString("IgnoreBoundRulesDefaultsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreCase {
            get {
                return ResourceManager.GetString("IgnoreCase", resourceCulture);
            }
        }
        
        internal static string IgnoreCaseDesc {
            get {
                return ResourceManager.GetString("IgnoreCaseDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreCaseInNames {
            get {
                return ResourceManager.GetString("IgnoreCaseInNames", resourceCulture);
            }
        }
        
        internal static string IgnoreCaseInNamesStruct {
            get {
                return ResourceManager.GetString("IgnoreCaseInNamesStruct", resourceCulture);
            }
        }
        
        internal static string IgnoreCaseInNamesStructDesc {
            get {
                return ResourceManager.GetString("IgnoreCaseInNamesStructDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreChangeTracking {
            get {
                return ResourceManager.GetString("IgnoreChangeTracking", resourceCulture);
            }
        }
        
        internal static string IgnoreChangeTrackingDesc {
            get {
                return ResourceManager.GetString("IgnoreChangeTrackingDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreChecksAndDefaults {
            get {
                return ResourceManager.GetString("IgnoreChecksAndDefaults", resourceCulture);
            }
        }
        
        internal static string IgnoreChecksAndDefaultsDesc {
            get {
                return ResourceManager.GetString("IgnoreChecksAndDefaultsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreCollations {
            get {
                return ResourceManager.GetString("IgnoreCollations", resourceCulture);
            }
        }
        
        internal static string IgnoreCollationsDesc {
            get {
                return ResourceManager.GetString("IgnoreCollationsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreColumnOrders {
            get {
                return ResourceManager.GetString("IgnoreColumnOrders", resourceCulture);
            }
        }
        
        internal static string IgnoreColumnOrdersDesc {
            get {
                return ResourceManager.GetString("IgnoreColumnOrdersDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreComments {
            get {
                return ResourceManager.GetString("IgnoreComments", resourceCulture);
            }
        }
        
        internal static string IgnoreCommentsDesc {
            get {
                return ResourceManager.GetString("IgnoreCommentsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreComparisonOptions {
            get {
                return ResourceManager.GetString("IgnoreComparisonOptions", resourceCulture);
            }
        }
        
        internal static string IgnoreComparisonOptionsDesc {
            get {
                return ResourceManager.GetString("IgnoreComparisonOptionsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreConstraintNames {
            get {
                return ResourceManager.GetString("IgnoreConstraintNames", resourceCulture);
            }
        }
        
        internal static string IgnoreConstraintNamesDesc {
            get {
                return ResourceManager.GetString("IgnoreConstraintNamesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreDatabaseExtendedPropertiesDesc {
            get {
                return ResourceManager.GetString("IgnoreDatabaseExtendedPropertiesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreDatabaseProperties {
            get {
                return ResourceManager.GetString("IgnoreDatabaseProperties", resourceCulture);
            }
        }
        
        internal static string IgnoreDataCompression {
            get {
                return ResourceManager.GetString("IgnoreDataCompression", resourceCulture);
            }
        }
        
        internal static string IgnoreDataCompressionDesc {
            get {
                return ResourceManager.GetString("IgnoreDataCompressionDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreDataspaces {
            get {
                return ResourceManager.GetString("IgnoreDataspaces", resourceCulture);
            }
        }
        
        internal static string IgnoreDataspacesDesc {
            get {
                return ResourceManager.GetString("IgnoreDataspacesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoredGeneralAttributes {
            get {
                return ResourceManager.GetString("IgnoredGeneralAttributes", resourceCulture);
            }
        }
        
        internal static string IgnoreDMLTriggerOrder {
            get {
                return ResourceManager.GetString("IgnoreDMLTriggerOrder", resourceCulture);
            }
        }
        
        internal static string IgnoreDMLTriggerOrderDesc {
            get {
                return ResourceManager.GetString("IgnoreDMLTriggerOrderDesc", resourceCulture);
            }
        }
        
        internal static string IgnoredObjects {
            get {
                return ResourceManager.GetString("IgnoredObjects", resourceCulture);
            }
        }
        
        internal static string IgnoredScriptObjects {
            get {
                return ResourceManager.GetString("IgnoredScriptObjects", resourceCulture);
            }
        }
        
        internal static string IgnoredTableAttributes {
            get {
                return ResourceManager.GetString("IgnoredTableAttributes", resourceCulture);
            }
        }
        
        internal static string IgnoreExtendedProps {
            get {
                return ResourceManager.GetString("IgnoreExtendedProps", resourceCulture);
            }
        }
        
        internal static string IgnoreExtendedPropsDesc {
            get {
                return ResourceManager.GetString("IgnoreExtendedPropsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreFillfactor {
            get {
                return ResourceManager.GetString("IgnoreFillfactor", resourceCulture);
            }
        }
        
        internal static string IgnoreFillfactorDesc {
            get {
                return ResourceManager.GetString("IgnoreFillfactorDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreForeignKeys {
            get {
                return ResourceManager.GetString("IgnoreForeignKeys", resourceCulture);
            }
        }
        
        internal static string IgnoreForeignKeysActions {
            get {
                return ResourceManager.GetString("IgnoreForeignKeysActions", resourceCulture);
            }
        }
        
        internal static string IgnoreForeignKeysActionsDesc {
            get {
                return ResourceManager.GetString("IgnoreForeignKeysActionsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreForeignKeysDesc {
            get {
                return ResourceManager.GetString("IgnoreForeignKeysDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreFullTextIndexes {
            get {
                return ResourceManager.GetString("IgnoreFullTextIndexes", resourceCulture);
            }
        }
        
        internal static string IgnoreFullTextIndexesDesc {
            get {
                return ResourceManager.GetString("IgnoreFullTextIndexesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreIdentity {
            get {
                return ResourceManager.GetString("IgnoreIdentity", resourceCulture);
            }
        }
        
        internal static string IgnoreIdentityDesc {
            get {
                return ResourceManager.GetString("IgnoreIdentityDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreIdentitySeedAndIncrement {
            get {
                return ResourceManager.GetString("IgnoreIdentitySeedAndIncrement", resourceCulture);
            }
        }
        
        internal static string IgnoreIdentitySeedAndIncrementDesc {
            get {
                return ResourceManager.GetString("IgnoreIdentitySeedAndIncrementDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreIndexes {
            get {
                return ResourceManager.GetString("IgnoreIndexes", resourceCulture);
            }
        }
        
        internal static string IgnoreIndexesDesc {
            get {
                return ResourceManager.GetString("IgnoreIndexesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreIndexesName {
            get {
                return ResourceManager.GetString("IgnoreIndexesName", resourceCulture);
            }
        }
        
        internal static string IgnoreIndexesNameDesc {
            get {
                return ResourceManager.GetString("IgnoreIndexesNameDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreIndexLock {
            get {
                return ResourceManager.GetString("IgnoreIndexLock", resourceCulture);
            }
        }
        
        internal static string IgnoreIndexLockDesc {
            get {
                return ResourceManager.GetString("IgnoreIndexLockDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreInvalidObjects {
            get {
                return ResourceManager.GetString("IgnoreInvalidObjects", resourceCulture);
            }
        }
        
        internal static string IgnoreInvalidObjectsDesc {
            get {
                return ResourceManager.GetString("IgnoreInvalidObjectsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreInvalidObjectTooltipDesc {
            get {
                return ResourceManager.GetString("IgnoreInvalidObjectTooltipDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreLockEscalation {
            get {
                return ResourceManager.GetString("IgnoreLockEscalation", resourceCulture);
            }
        }
        
        internal static string IgnoreLockEscalationDesc {
            get {
                return ResourceManager.GetString("IgnoreLockEscalationDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreNewObjects {
            get {
                return ResourceManager.GetString("IgnoreNewObjects", resourceCulture);
            }
        }
        
        internal static string IgnoreNextFileGroups {
            get {
                return ResourceManager.GetString("IgnoreNextFileGroups", resourceCulture);
            }
        }
        
        internal static string IgnoreNextFileGroupsDesc {
            get {
                return ResourceManager.GetString("IgnoreNextFileGroupsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreNotForReplication {
            get {
                return ResourceManager.GetString("IgnoreNotForReplication", resourceCulture);
            }
        }
        
        internal static string IgnoreNotForReplicationDesc {
            get {
                return ResourceManager.GetString("IgnoreNotForReplicationDesc", resourceCulture);
            }
        }
        
        internal static string IgnorePermissions {
            get {
                return ResourceManager.GetString("IgnorePermissions", resourceCulture);
            }
        }
        
        internal static string IgnorePermissionsDesc {
            get {
                return ResourceManager.GetString("IgnorePermissionsDesc", resourceCulture);
            }
        }
        
        internal static string IgnorePrimaryKeys {
            get {
                return ResourceManager.GetString("IgnorePrimaryKeys", resourceCulture);
            }
        }
        
        internal static string IgnorePrimaryKeysDesc {
            get {
                return ResourceManager.GetString("IgnorePrimaryKeysDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreReplicationTriggers {
            get {
                return ResourceManager.GetString("IgnoreReplicationTriggers", resourceCulture);
            }
        }
        
        internal static string IgnoreReplicationTriggersDesc {
            get {
                return ResourceManager.GetString("IgnoreReplicationTriggersDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreSecondaryAttributes {
            get {
                return ResourceManager.GetString("IgnoreSecondaryAttributes", resourceCulture);
            }
        }
        
        internal static string IgnoreSecondaryAttributesDesc {
            get {
                return ResourceManager.GetString("IgnoreSecondaryAttributesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreServerAndDatabaseInSynonyms {
            get {
                return ResourceManager.GetString("IgnoreServerAndDatabaseInSynonyms", resourceCulture);
            }
        }
        
        internal static string IgnoreServerAndDatabaseInSynonymsDesc {
            get {
                return ResourceManager.GetString("IgnoreServerAndDatabaseInSynonymsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreStatistics {
            get {
                return ResourceManager.GetString("IgnoreStatistics", resourceCulture);
            }
        }
        
        internal static string IgnoreStatisticsDesc {
            get {
                return ResourceManager.GetString("IgnoreStatisticsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreSystemObjects {
            get {
                return ResourceManager.GetString("IgnoreSystemObjects", resourceCulture);
            }
        }
        
        internal static string IgnoreSystemObjectsDesc {
            get {
                return ResourceManager.GetString("IgnoreSystemObjectsDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreUniques {
            get {
                return ResourceManager.GetString("IgnoreUniques", resourceCulture);
            }
        }
        
        internal static string IgnoreUniquesDesc {
            get {
                return ResourceManager.GetString("IgnoreUniquesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreUserDefinedDataTypes {
            get {
                return ResourceManager.GetString("IgnoreUserDefinedDataTypes", resourceCulture);
            }
        }
        
        internal static string IgnoreUserDefinedDataTypesDesc {
            get {
                return ResourceManager.GetString("IgnoreUserDefinedDataTypesDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreWhiteSpace {
            get {
                return ResourceManager.GetString("IgnoreWhiteSpace", resourceCulture);
            }
        }
        
        internal static string IgnoreWhiteSpaceDesc {
            get {
                return ResourceManager.GetString("IgnoreWhiteSpaceDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreWithEncryption {
            get {
                return ResourceManager.GetString("IgnoreWithEncryption", resourceCulture);
            }
        }
        
        internal static string IgnoreWithEncryptionDesc {
            get {
                return ResourceManager.GetString("IgnoreWithEncryptionDesc", resourceCulture);
            }
        }
        
        internal static string IgnoreWithNoCheck {
            get {
                return ResourceManager.GetString("IgnoreWithNoCheck", resourceCulture);
            }
        }
        
        internal static string IgnoreWithNoCheckDesc {
            get {
                return ResourceManager.GetString("IgnoreWithNoCheckDesc", resourceCulture);
            }
        }
        
        internal static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        internal static string IncludeDependentDatabaseObjects {
            get {
                return ResourceManager.GetString("IncludeDependentDatabaseObjects", resourceCulture);
            }
        }
        
        internal static string IncludeOwners {
            get {
                return ResourceManager.GetString("IncludeOwners", resourceCulture);
            }
        }
        
        internal static string IncludeOwnersInScript {
            get {
                return ResourceManager.GetString("IncludeOwnersInScript", resourceCulture);
            }
        }
        
        internal static string IncludeScripts {
            get {
                return ResourceManager.GetString("IncludeScripts", resourceCulture);
            }
        }
        
        internal static string IncludeTransactionHandling {
            get {
                return ResourceManager.GetString("IncludeTransactionHandling", resourceCulture);
            }
        }
        
        internal static string InsertAuthorNameDefault {
            get {
                return ResourceManager.GetString("InsertAuthorNameDefault", resourceCulture);
            }
        }
        
        internal static string InsertLegalTagDefault {
            get {
                return ResourceManager.GetString("InsertLegalTagDefault", resourceCulture);
            }
        }
        
        internal static string LoadAndApplyFilter {
            get {
                return ResourceManager.GetString("LoadAndApplyFilter", resourceCulture);
            }
        }
        
        internal static string Login1 {
            get {
                return ResourceManager.GetString("Login1", resourceCulture);
            }
        }
        
        internal static string ManageOwners {
            get {
                return ResourceManager.GetString("ManageOwners", resourceCulture);
            }
        }
        
        internal static string ManageOwnersDesc {
            get {
                return ResourceManager.GetString("ManageOwnersDesc", resourceCulture);
            }
        }
        
        internal static string Map {
            get {
                return ResourceManager.GetString("Map", resourceCulture);
            }
        }
        
        internal static string MapOwners {
            get {
                return ResourceManager.GetString("MapOwners", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string ObjectAssemblies {
            get {
                return ResourceManager.GetString("ObjectAssemblies", resourceCulture);
            }
        }
        
        internal static string ObjectContracts {
            get {
                return ResourceManager.GetString("ObjectContracts", resourceCulture);
            }
        }
        
        internal static string ObjectCredentials {
            get {
                return ResourceManager.GetString("ObjectCredentials", resourceCulture);
            }
        }
        
        internal static string ObjectDatatypes {
            get {
                return ResourceManager.GetString("ObjectDatatypes", resourceCulture);
            }
        }
        
        internal static string ObjectDDLTriggers {
            get {
                return ResourceManager.GetString("ObjectDDLTriggers", resourceCulture);
            }
        }
        
        internal static string ObjectDefaults {
            get {
                return ResourceManager.GetString("ObjectDefaults", resourceCulture);
            }
        }
        
        internal static string ObjectEventNotification {
            get {
                return ResourceManager.GetString("ObjectEventNotification", resourceCulture);
            }
        }
        
        internal static string ObjectExternalDataSources {
            get {
                return ResourceManager.GetString("ObjectExternalDataSources", resourceCulture);
            }
        }
        
        internal static string ObjectExternalFileFormats {
            get {
                return ResourceManager.GetString("ObjectExternalFileFormats", resourceCulture);
            }
        }
        
        internal static string ObjectFulltextCatalogs {
            get {
                return ResourceManager.GetString("ObjectFulltextCatalogs", resourceCulture);
            }
        }
        
        internal static string ObjectFulltextStoplists {
            get {
                return ResourceManager.GetString("ObjectFulltextStoplists", resourceCulture);
            }
        }
        
        internal static string ObjectFunctions {
            get {
                return ResourceManager.GetString("ObjectFunctions", resourceCulture);
            }
        }
        
        internal static string ObjectMessageTypes {
            get {
                return ResourceManager.GetString("ObjectMessageTypes", resourceCulture);
            }
        }
        
        internal static string ObjectPartitionFunctions {
            get {
                return ResourceManager.GetString("ObjectPartitionFunctions", resourceCulture);
            }
        }
        
        internal static string ObjectPartitionSchemes {
            get {
                return ResourceManager.GetString("ObjectPartitionSchemes", resourceCulture);
            }
        }
        
        internal static string ObjectProcedures {
            get {
                return ResourceManager.GetString("ObjectProcedures", resourceCulture);
            }
        }
        
        internal static string ObjectQueues {
            get {
                return ResourceManager.GetString("ObjectQueues", resourceCulture);
            }
        }
        
        internal static string ObjectRemoteServiceBinding {
            get {
                return ResourceManager.GetString("ObjectRemoteServiceBinding", resourceCulture);
            }
        }
        
        internal static string ObjectRoles {
            get {
                return ResourceManager.GetString("ObjectRoles", resourceCulture);
            }
        }
        
        internal static string ObjectRoutes {
            get {
                return ResourceManager.GetString("ObjectRoutes", resourceCulture);
            }
        }
        
        internal static string ObjectRules {
            get {
                return ResourceManager.GetString("ObjectRules", resourceCulture);
            }
        }
        
        internal static string ObjectSchemas {
            get {
                return ResourceManager.GetString("ObjectSchemas", resourceCulture);
            }
        }
        
        internal static string ObjectSearchPropertyLists {
            get {
                return ResourceManager.GetString("ObjectSearchPropertyLists", resourceCulture);
            }
        }
        
        internal static string ObjectSequences {
            get {
                return ResourceManager.GetString("ObjectSequences", resourceCulture);
            }
        }
        
        internal static string ObjectServices {
            get {
                return ResourceManager.GetString("ObjectServices", resourceCulture);
            }
        }
        
        internal static string ObjectSynonyms {
            get {
                return ResourceManager.GetString("ObjectSynonyms", resourceCulture);
            }
        }
        
        internal static string ObjectTables {
            get {
                return ResourceManager.GetString("ObjectTables", resourceCulture);
            }
        }
        
        internal static string ObjectTriggers {
            get {
                return ResourceManager.GetString("ObjectTriggers", resourceCulture);
            }
        }
        
        internal static string ObjectUsers {
            get {
                return ResourceManager.GetString("ObjectUsers", resourceCulture);
            }
        }
        
        internal static string ObjectViews {
            get {
                return ResourceManager.GetString("ObjectViews", resourceCulture);
            }
        }
        
        internal static string ObjectXmlSchemaCollections {
            get {
                return ResourceManager.GetString("ObjectXmlSchemaCollections", resourceCulture);
            }
        }
        
        internal static string OneTo99 {
            get {
                return ResourceManager.GetString("OneTo99", resourceCulture);
            }
        }
        
        internal static string OptionalScriptElements {
            get {
                return ResourceManager.GetString("OptionalScriptElements", resourceCulture);
            }
        }
        
        internal static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        internal static string OtherObjectTypes {
            get {
                return ResourceManager.GetString("OtherObjectTypes", resourceCulture);
            }
        }
        
        internal static string OwnerMapping {
            get {
                return ResourceManager.GetString("OwnerMapping", resourceCulture);
            }
        }
        
        internal static string Password1 {
            get {
                return ResourceManager.GetString("Password1", resourceCulture);
            }
        }
        
        internal static string PleaseChooseDestinationScriptFolder {
            get {
                return ResourceManager.GetString("PleaseChooseDestinationScriptFolder", resourceCulture);
            }
        }
        
        internal static string PostDontUse {
            get {
                return ResourceManager.GetString("PostDontUse", resourceCulture);
            }
        }
        
        internal static string PostExternalScript {
            get {
                return ResourceManager.GetString("PostExternalScript", resourceCulture);
            }
        }
        
        internal static string PostInternalScript {
            get {
                return ResourceManager.GetString("PostInternalScript", resourceCulture);
            }
        }
        
        internal static string PostprocessingScript {
            get {
                return ResourceManager.GetString("PostprocessingScript", resourceCulture);
            }
        }
        
        internal static string PreDontUse {
            get {
                return ResourceManager.GetString("PreDontUse", resourceCulture);
            }
        }
        
        internal static string PreExternalScript {
            get {
                return ResourceManager.GetString("PreExternalScript", resourceCulture);
            }
        }
        
        internal static string PreInternalScript {
            get {
                return ResourceManager.GetString("PreInternalScript", resourceCulture);
            }
        }
        
        internal static string PreprocessingScript {
            get {
                return ResourceManager.GetString("PreprocessingScript", resourceCulture);
            }
        }
        
        internal static string PrintStatementDesc {
            get {
                return ResourceManager.GetString("PrintStatementDesc", resourceCulture);
            }
        }
        
        internal static string PrintStatements {
            get {
                return ResourceManager.GetString("PrintStatements", resourceCulture);
            }
        }
        
        internal static string RenamedColumnDetection {
            get {
                return ResourceManager.GetString("RenamedColumnDetection", resourceCulture);
            }
        }
        
        internal static string ReportOptions {
            get {
                return ResourceManager.GetString("ReportOptions", resourceCulture);
            }
        }
        
        internal static string RootFolderIsInvalid {
            get {
                return ResourceManager.GetString("RootFolderIsInvalid", resourceCulture);
            }
        }
        
        internal static string SaveFilter {
            get {
                return ResourceManager.GetString("SaveFilter", resourceCulture);
            }
        }
        
        internal static string SCFolderMappingLongHeader {
            get {
                return ResourceManager.GetString("SCFolderMappingLongHeader", resourceCulture);
            }
        }
        
        internal static string ScriptHeader {
            get {
                return ResourceManager.GetString("ScriptHeader", resourceCulture);
            }
        }
        
        internal static string ScriptHeaderDesc {
            get {
                return ResourceManager.GetString("ScriptHeaderDesc", resourceCulture);
            }
        }
        
        internal static string ScriptUSEForDatabase {
            get {
                return ResourceManager.GetString("ScriptUSEForDatabase", resourceCulture);
            }
        }
        
        internal static string SelectAFolderWhereBackupWillBeCreated {
            get {
                return ResourceManager.GetString("SelectAFolderWhereBackupWillBeCreated", resourceCulture);
            }
        }
        
        internal static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        internal static string SelectedForSynchronizationColon {
            get {
                return ResourceManager.GetString("SelectedForSynchronizationColon", resourceCulture);
            }
        }
        
        internal static string SelectedUsers {
            get {
                return ResourceManager.GetString("SelectedUsers", resourceCulture);
            }
        }
        
        internal static string SelectFolder {
            get {
                return ResourceManager.GetString("SelectFolder", resourceCulture);
            }
        }
        
        internal static string SelectFolderOrFile {
            get {
                return ResourceManager.GetString("SelectFolderOrFile", resourceCulture);
            }
        }
        
        internal static string SelectionOptions {
            get {
                return ResourceManager.GetString("SelectionOptions", resourceCulture);
            }
        }
        
        internal static string SelectTheProgram {
            get {
                return ResourceManager.GetString("SelectTheProgram", resourceCulture);
            }
        }
        
        internal static string ShowColumnFilter {
            get {
                return ResourceManager.GetString("ShowColumnFilter", resourceCulture);
            }
        }
        
        internal static string ShowDifferentIn {
            get {
                return ResourceManager.GetString("ShowDifferentIn", resourceCulture);
            }
        }
        
        internal static string ShowInContextMenu {
            get {
                return ResourceManager.GetString("ShowInContextMenu", resourceCulture);
            }
        }
        
        internal static string ShowWarningDialogOption {
            get {
                return ResourceManager.GetString("ShowWarningDialogOption", resourceCulture);
            }
        }
        
        internal static string ShowWarningDialogOptionDesc {
            get {
                return ResourceManager.GetString("ShowWarningDialogOptionDesc", resourceCulture);
            }
        }
        
        internal static string SimilarityThreshold {
            get {
                return ResourceManager.GetString("SimilarityThreshold", resourceCulture);
            }
        }
        
        internal static string SimilarityThresholdDesc {
            get {
                return ResourceManager.GetString("SimilarityThresholdDesc", resourceCulture);
            }
        }
        
        internal static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        internal static string SourceDataSourceColon {
            get {
                return ResourceManager.GetString("SourceDataSourceColon", resourceCulture);
            }
        }
        
        internal static string SourceDataSourceDesc {
            get {
                return ResourceManager.GetString("SourceDataSourceDesc", resourceCulture);
            }
        }
        
        internal static string SourceDataSourceDesc2 {
            get {
                return ResourceManager.GetString("SourceDataSourceDesc2", resourceCulture);
            }
        }
        
        internal static string SourceOnly {
            get {
                return ResourceManager.GetString("SourceOnly", resourceCulture);
            }
        }
        
        internal static string SQLServerAuth {
            get {
                return ResourceManager.GetString("SQLServerAuth", resourceCulture);
            }
        }
        
        internal static string SSH_PROTOCOL {
            get {
                return ResourceManager.GetString("SSH_PROTOCOL", resourceCulture);
            }
        }
        
        internal static string StartupActionDesc {
            get {
                return ResourceManager.GetString("StartupActionDesc", resourceCulture);
            }
        }
        
        internal static string StartupActionOption {
            get {
                return ResourceManager.GetString("StartupActionOption", resourceCulture);
            }
        }
        
        internal static string StartupActions {
            get {
                return ResourceManager.GetString("StartupActions", resourceCulture);
            }
        }
        
        internal static string SynchronizationOptions {
            get {
                return ResourceManager.GetString("SynchronizationOptions", resourceCulture);
            }
        }
        
        internal static string SynchronizationScriptElements {
            get {
                return ResourceManager.GetString("SynchronizationScriptElements", resourceCulture);
            }
        }
        
        internal static string SynchronizationScriptWillBeGeneratedButCannotBeExecuted {
            get {
                return ResourceManager.GetString("SynchronizationScriptWillBeGeneratedButCannotBeExecuted", resourceCulture);
            }
        }
        
        internal static string SynchronizeNow {
            get {
                return ResourceManager.GetString("SynchronizeNow", resourceCulture);
            }
        }
        
        internal static string Test {
            get {
                return ResourceManager.GetString("Test", resourceCulture);
            }
        }
        
        internal static string ThereAreCcriticalWarningsAffectSynchronization {
            get {
                return ResourceManager.GetString("ThereAreCcriticalWarningsAffectSynchronization", resourceCulture);
            }
        }
        
        internal static string ThereIsCriticalWarningsAffectSynchronization {
            get {
                return ResourceManager.GetString("ThereIsCriticalWarningsAffectSynchronization", resourceCulture);
            }
        }
        
        internal static string ThisIsTheDataSourceThatWillBeChanged {
            get {
                return ResourceManager.GetString("ThisIsTheDataSourceThatWillBeChanged", resourceCulture);
            }
        }
        
        internal static string TreatThisFilterAsExclude {
            get {
                return ResourceManager.GetString("TreatThisFilterAsExclude", resourceCulture);
            }
        }
        
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        internal static string UnCheckAll {
            get {
                return ResourceManager.GetString("UnCheckAll", resourceCulture);
            }
        }
        
        internal static string UnCheckSelected {
            get {
                return ResourceManager.GetString("UnCheckSelected", resourceCulture);
            }
        }
        
        internal static string Unmap {
            get {
                return ResourceManager.GetString("Unmap", resourceCulture);
            }
        }
        
        internal static string UpdateFilesOnSourceControl {
            get {
                return ResourceManager.GetString("UpdateFilesOnSourceControl", resourceCulture);
            }
        }
        
        internal static string UpdateScriptsInScriptFolder {
            get {
                return ResourceManager.GetString("UpdateScriptsInScriptFolder", resourceCulture);
            }
        }
        
        internal static string UseDefaultBackupDirectory {
            get {
                return ResourceManager.GetString("UseDefaultBackupDirectory", resourceCulture);
            }
        }
        
        internal static string UseDropCreateStatement {
            get {
                return ResourceManager.GetString("UseDropCreateStatement", resourceCulture);
            }
        }
        
        internal static string UseDropCreateTablesStatement {
            get {
                return ResourceManager.GetString("UseDropCreateTablesStatement", resourceCulture);
            }
        }
        
        internal static string UseThisDirectory {
            get {
                return ResourceManager.GetString("UseThisDirectory", resourceCulture);
            }
        }
        
        internal static string ViewDDL {
            get {
                return ResourceManager.GetString("ViewDDL", resourceCulture);
            }
        }
        
        internal static string Warnings {
            get {
                return ResourceManager.GetString("Warnings", resourceCulture);
            }
        }
        
        internal static string WinAuth1 {
            get {
                return ResourceManager.GetString("WinAuth1", resourceCulture);
            }
        }
    }
}
