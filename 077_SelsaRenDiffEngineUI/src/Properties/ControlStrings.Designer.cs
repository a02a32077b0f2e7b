namespace SelsaRen.DiffEngine.UI.Properties
{
    /// <summary>
    /// The captions and descriptions of the option editors.
    /// </summary>
    internal class ControlStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.DiffEngine.UI.Properties.ControlStrings", typeof(ControlStrings).Assembly);
                return resourceMan;
            }
        }

        internal static string AddWithEncryption => ResourceManager.GetString("AddWithEncryption");
        internal static string AnsiPadding => ResourceManager.GetString("AnsiPadding");
        internal static string AnsiPaddingDesc => ResourceManager.GetString("AnsiPaddingDesc");
        internal static string AssociateColumns => ResourceManager.GetString("AssociateColumns");
        internal static string AssociateColumnsDesc => ResourceManager.GetString("AssociateColumnsDesc");
        internal static string CheckForObjectExistence => ResourceManager.GetString("CheckForObjectExistence");
        internal static string Comments => ResourceManager.GetString("Comments");
        internal static string CommentsDesc => ResourceManager.GetString("CommentsDesc");
        internal static string DisableDDLTriggers => ResourceManager.GetString("DisableDDLTriggers");
        internal static string IgnoreAnsiOptions => ResourceManager.GetString("IgnoreAnsiOptions");
        internal static string IgnoreAnsiOptionsDesc => ResourceManager.GetString("IgnoreAnsiOptionsDesc");
        internal static string IgnoreAscDescForIndexColumns => ResourceManager.GetString("IgnoreAscDescForIndexColumns");
        internal static string IgnoreAscDescForIndexColumnsDesc => ResourceManager.GetString("IgnoreAscDescForIndexColumnsDesc");
        internal static string IgnoreAuthorization => ResourceManager.GetString("IgnoreAuthorization");
        internal static string IgnoreAuthorizationDesc => ResourceManager.GetString("IgnoreAuthorizationDesc");
        internal static string IgnoreBoundRulesDefaults => ResourceManager.GetString("IgnoreBoundRulesDefaults");
        internal static string IgnoreBoundRulesDefaultsDesc => ResourceManager.GetString("IgnoreBoundRulesDefaultsDesc");
        internal static string IgnoreCase => ResourceManager.GetString("IgnoreCase");
        internal static string IgnoreCaseDesc => ResourceManager.GetString("IgnoreCaseDesc");
        internal static string IgnoreCaseInNamesStruct => ResourceManager.GetString("IgnoreCaseInNamesStruct");
        internal static string IgnoreCaseInNamesStructDesc => ResourceManager.GetString("IgnoreCaseInNamesStructDesc");
        internal static string IgnoreChangeTracking => ResourceManager.GetString("IgnoreChangeTracking");
        internal static string IgnoreChangeTrackingDesc => ResourceManager.GetString("IgnoreChangeTrackingDesc");
        internal static string IgnoreChecksAndDefaults => ResourceManager.GetString("IgnoreChecksAndDefaults");
        internal static string IgnoreChecksAndDefaultsDesc => ResourceManager.GetString("IgnoreChecksAndDefaultsDesc");
        internal static string IgnoreCollations => ResourceManager.GetString("IgnoreCollations");
        internal static string IgnoreCollationsDesc => ResourceManager.GetString("IgnoreCollationsDesc");
        internal static string IgnoreColumnOrders => ResourceManager.GetString("IgnoreColumnOrders");
        internal static string IgnoreColumnOrdersDesc => ResourceManager.GetString("IgnoreColumnOrdersDesc");
        internal static string IgnoreComments => ResourceManager.GetString("IgnoreComments");
        internal static string IgnoreCommentsDesc => ResourceManager.GetString("IgnoreCommentsDesc");
        internal static string IgnoreConstraintNames => ResourceManager.GetString("IgnoreConstraintNames");
        internal static string IgnoreConstraintNamesDesc => ResourceManager.GetString("IgnoreConstraintNamesDesc");
        internal static string IgnoreDMLTriggerOrder => ResourceManager.GetString("IgnoreDMLTriggerOrder");
        internal static string IgnoreDMLTriggerOrderDesc => ResourceManager.GetString("IgnoreDMLTriggerOrderDesc");
        internal static string IgnoreDataCompression => ResourceManager.GetString("IgnoreDataCompression");
        internal static string IgnoreDataCompressionDesc => ResourceManager.GetString("IgnoreDataCompressionDesc");
        internal static string IgnoreDatabaseExtendedPropertiesDesc => ResourceManager.GetString("IgnoreDatabaseExtendedPropertiesDesc");
        internal static string IgnoreDatabaseProperties => ResourceManager.GetString("IgnoreDatabaseProperties");
        internal static string IgnoreDataspaces => ResourceManager.GetString("IgnoreDataspaces");
        internal static string IgnoreDataspacesDesc => ResourceManager.GetString("IgnoreDataspacesDesc");
        internal static string IgnoreExtendedProps => ResourceManager.GetString("IgnoreExtendedProps");
        internal static string IgnoreExtendedPropsDesc => ResourceManager.GetString("IgnoreExtendedPropsDesc");
        internal static string IgnoreFillfactor => ResourceManager.GetString("IgnoreFillfactor");
        internal static string IgnoreFillfactorDesc => ResourceManager.GetString("IgnoreFillfactorDesc");
        internal static string IgnoreForeignKeys => ResourceManager.GetString("IgnoreForeignKeys");
        internal static string IgnoreForeignKeysActions => ResourceManager.GetString("IgnoreForeignKeysActions");
        internal static string IgnoreForeignKeysActionsDesc => ResourceManager.GetString("IgnoreForeignKeysActionsDesc");
        internal static string IgnoreForeignKeysDesc => ResourceManager.GetString("IgnoreForeignKeysDesc");
        internal static string IgnoreFullTextIndexes => ResourceManager.GetString("IgnoreFullTextIndexes");
        internal static string IgnoreFullTextIndexesDesc => ResourceManager.GetString("IgnoreFullTextIndexesDesc");
        internal static string IgnoreIdentity => ResourceManager.GetString("IgnoreIdentity");
        internal static string IgnoreIdentityDesc => ResourceManager.GetString("IgnoreIdentityDesc");
        internal static string IgnoreIdentitySeedAndIncrement => ResourceManager.GetString("IgnoreIdentitySeedAndIncrement");
        internal static string IgnoreIdentitySeedAndIncrementDesc => ResourceManager.GetString("IgnoreIdentitySeedAndIncrementDesc");
        internal static string IgnoreIndexLock => ResourceManager.GetString("IgnoreIndexLock");
        internal static string IgnoreIndexLockDesc => ResourceManager.GetString("IgnoreIndexLockDesc");
        internal static string IgnoreIndexes => ResourceManager.GetString("IgnoreIndexes");
        internal static string IgnoreIndexesDesc => ResourceManager.GetString("IgnoreIndexesDesc");
        internal static string IgnoreIndexesName => ResourceManager.GetString("IgnoreIndexesName");
        internal static string IgnoreIndexesNameDesc => ResourceManager.GetString("IgnoreIndexesNameDesc");
        internal static string IgnoreInvalidObjectTooltipDesc => ResourceManager.GetString("IgnoreInvalidObjectTooltipDesc");
        internal static string IgnoreInvalidObjects => ResourceManager.GetString("IgnoreInvalidObjects");
        internal static string IgnoreLockEscalation => ResourceManager.GetString("IgnoreLockEscalation");
        internal static string IgnoreLockEscalationkDesc => ResourceManager.GetString("IgnoreLockEscalationkDesc");
        internal static string IgnoreNewObjects => ResourceManager.GetString("IgnoreNewObjects");
        internal static string IgnoreNextFileGroups => ResourceManager.GetString("IgnoreNextFileGroups");
        internal static string IgnoreNextFileGroupsDesc => ResourceManager.GetString("IgnoreNextFileGroupsDesc");
        internal static string IgnoreNotForReplication => ResourceManager.GetString("IgnoreNotForReplication");
        internal static string IgnoreNotForReplicationDesc => ResourceManager.GetString("IgnoreNotForReplicationDesc");
        internal static string IgnorePermissions => ResourceManager.GetString("IgnorePermissions");
        internal static string IgnorePermissionsDesc => ResourceManager.GetString("IgnorePermissionsDesc");
        internal static string IgnorePreProcessingScriptFailure => ResourceManager.GetString("IgnorePreProcessingScriptFailure");
        internal static string IgnorePrimaryKeys => ResourceManager.GetString("IgnorePrimaryKeys");
        internal static string IgnorePrimaryKeysDesc => ResourceManager.GetString("IgnorePrimaryKeysDesc");
        internal static string IgnoreReplicationTriggers => ResourceManager.GetString("IgnoreReplicationTriggers");
        internal static string IgnoreReplicationTriggersDesc => ResourceManager.GetString("IgnoreReplicationTriggersDesc");
        internal static string IgnoreSecondaryAttributes => ResourceManager.GetString("IgnoreSecondaryAttributes");
        internal static string IgnoreSecondaryAttributesDesc => ResourceManager.GetString("IgnoreSecondaryAttributesDesc");
        internal static string IgnoreServerAndDatabaseInSynonyms => ResourceManager.GetString("IgnoreServerAndDatabaseInSynonyms");
        internal static string IgnoreServerAndDatabaseInSynonymsDesc => ResourceManager.GetString("IgnoreServerAndDatabaseInSynonymsDesc");
        internal static string IgnoreStatistics => ResourceManager.GetString("IgnoreStatistics");
        internal static string IgnoreStatisticsDesc => ResourceManager.GetString("IgnoreStatisticsDesc");
        internal static string IgnoreSystemObjects => ResourceManager.GetString("IgnoreSystemObjects");
        internal static string IgnoreSystemObjectsDesc => ResourceManager.GetString("IgnoreSystemObjectsDesc");
        internal static string IgnoreUniques => ResourceManager.GetString("IgnoreUniques");
        internal static string IgnoreUniquesDesc => ResourceManager.GetString("IgnoreUniquesDesc");
        internal static string IgnoreUserDefinedDataTypes => ResourceManager.GetString("IgnoreUserDefinedDataTypes");
        internal static string IgnoreUserDefinedDataTypesDesc => ResourceManager.GetString("IgnoreUserDefinedDataTypesDesc");
        internal static string IgnoreWhiteSpace => ResourceManager.GetString("IgnoreWhiteSpace");
        internal static string IgnoreWhiteSpaceDesc => ResourceManager.GetString("IgnoreWhiteSpaceDesc");
        internal static string IgnoreWithEncryption => ResourceManager.GetString("IgnoreWithEncryption");
        internal static string IgnoreWithEncryptionDesc => ResourceManager.GetString("IgnoreWithEncryptionDesc");
        internal static string IgnoreWithNoCheck => ResourceManager.GetString("IgnoreWithNoCheck");
        internal static string IgnoreWithNoCheckDesc => ResourceManager.GetString("IgnoreWithNoCheckDesc");
        internal static string IgnoredGeneralAttributes => ResourceManager.GetString("IgnoredGeneralAttributes");
        internal static string IgnoredObjects => ResourceManager.GetString("IgnoredObjects");
        internal static string IgnoredScriptObjects => ResourceManager.GetString("IgnoredScriptObjects");
        internal static string IgnoredTableAttributes => ResourceManager.GetString("IgnoredTableAttributes");
        internal static string IncludeDependentDatabaseObjects => ResourceManager.GetString("IncludeDependentDatabaseObjects");
        internal static string IncludeOwnersInScript => ResourceManager.GetString("IncludeOwnersInScript");
        internal static string IncludeTransactionHandling => ResourceManager.GetString("IncludeTransactionHandling");
        internal static string ManageOwners => ResourceManager.GetString("ManageOwners");
        internal static string ManageOwnersDesc => ResourceManager.GetString("ManageOwnersDesc");
        internal static string OutputElements => ResourceManager.GetString("OutputElements");
        internal static string PrintStatementDesc => ResourceManager.GetString("PrintStatementDesc");
        internal static string PrintStatements => ResourceManager.GetString("PrintStatements");
        internal static string RenamedColumnDetection => ResourceManager.GetString("RenamedColumnDetection");
        internal static string ScriptUSEForDatabase => ResourceManager.GetString("ScriptUSEForDatabase");
        internal static string SimilarityThreshold => ResourceManager.GetString("SimilarityThreshold");
        internal static string SynchronizationOptions => ResourceManager.GetString("SynchronizationOptions");
        internal static string UseDropCreateStatement => ResourceManager.GetString("UseDropCreateStatement");
        internal static string UseDropCreateTablesStatement => ResourceManager.GetString("UseDropCreateTablesStatement");
    }
}
