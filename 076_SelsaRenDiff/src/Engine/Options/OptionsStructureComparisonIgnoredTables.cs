using System;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Option group that stores options that associated with the three-state Settings dialog in Structure Comparison section
    /// </summary>
    public class OptionsStructureComparisonIgnoredTables : OptionGroup
    {
        /// <summary>
        /// Constructor. Create the options registered in this collection.
        /// </summary>
        public OptionsStructureComparisonIgnoredTables()
        {
            // Each option is registered under the string name given here, which is the key it is
            // stored and reloaded by; renaming a string orphans any value already saved under the
            // old name.
            IgnoreBoundDefaultsOption = CreateBooleanOption("IgnoreBoundDefaults", false);
            IgnoreBoundRulesOption = CreateBooleanOption("IgnoreBoundRules", false);
            IgnoreCollationsOption = CreateBooleanOption("IgnoreCollations", false);

            // Column order and fill factor are the only differences ignored by default in this
            // group; every other ignore flag starts as false.
            IgnoreColumnOrdersOption = CreateBooleanOption("IgnoreColumnOrders", true);
            IgnoreChecksOption = CreateBooleanOption("IgnoreChecks", false);

            IgnoreDefaultsOption = CreateBooleanOption("IgnoreDefaults", false);
            IgnoreConstraintNamesOption = CreateBooleanOption("IgnoreConstraintNames", false);
            IgnoreFileGroupsOption = CreateBooleanOption("IgnoreFileGroups", false);
            IgnoreDataCompressionOption = CreateBooleanOption("IgnoreDataCompression", false);

            IgnoreForeignKeysOption = CreateBooleanOption("IgnoreForeignKeys", false);
            IgnoreFullTextIndexesOption = CreateBooleanOption("IgnoreFullTextIndexes", false);
            IgnoreIndexesNameOption = CreateBooleanOption("IgnoreIndexesName", false);
            IgnoreIndexesOption = CreateBooleanOption("IgnoreIndexes", false);

            IgnorePrimaryKeysOption = CreateBooleanOption("IgnorePrimaryKeys", false);
            IgnoreSecondaryAttributesOption = CreateBooleanOption("IgnoreSecondaryAttributes", false);
            IgnoreStatisticsOption = CreateBooleanOption("IgnoreStatistics", false);
            IgnoreUniquesOption = CreateBooleanOption("IgnoreUniques", false);
            IgnoreUserDefinedDataTypesOption = CreateBooleanOption("IgnoreUserDefinedDataTypes", false);
            // Defaults to true, so fill factor differences are ignored unless the user turns this
            // off.
            IgnoreFillfactorOption = CreateBooleanOption("IgnoreFillfactor", true);
            IgnoreIndexSortOrderOption = CreateBooleanOption("IgnoreIndexSortOrder", false);
            IgnoreIndexLockOption = CreateBooleanOption("IgnoreIndexLock", false);
            IgnoreNotForReplicationOption = CreateBooleanOption("IgnoreNotForReplication", false);
            IgnoreWithNoCheckOption = CreateBooleanOption("IgnoreWithNoCheck", false);
            IgnoreForeignKeysActionsOption = CreateBooleanOption("IgnoreForeignKeysActions", false);
            IgnoreIdentitySeedAndIncrementOption = CreateBooleanOption("IgnoreIdentitySeedAndIncrement", false);
            IgnoreIdentityOption = CreateBooleanOption("IgnoreIdentity", false);
            IgnoreChangeTrackingOption = CreateBooleanOption("IgnoreChangeTracking", false);
            IgnoreNextFileGroupsOption = CreateBooleanOption("IgnoreNextFileGroups", false);
            // The stored key is "IgnoreEscalation", not "IgnoreLockEscalation"; keep it as is or
            // saved settings for this flag will no longer be found.
            IgnoreLockEscalationOption = CreateBooleanOption("IgnoreEscalation", false);
            IgnoreAnsiPaddingOption = CreateBooleanOption("IgnoreAnsiPadding", false);
        }

        #region Public properties

        /// <summary>
        /// True if all individual Ignore Bound Defaults and Rules options should be ignored
        /// </summary>
        public bool IgnoreBoundDefaulltsAndRules
        {
            // The getter reads only the bound defaults flag, so it can report true while bound
            // rules are still false if they were set separately. The setter always writes both.
            get { return IgnoreBoundDefaults; }
            set { IgnoreBoundDefaults = IgnoreBoundRules = value; }
        }

        /// <summary>
        /// True if Bound Defaults option should be ignored
        /// </summary>
        public bool IgnoreBoundDefaults
        {
            get { return IgnoreBoundDefaultsOption.Value; }
            set { IgnoreBoundDefaultsOption.Value = value; }
        }

        /// <summary>
        /// True if Bound Default and Rules individual options should be ignored
        /// </summary>
        public bool IgnoreBoundDefaultsAndRules
        {
            // Same behaviour as IgnoreBoundDefaulltsAndRules: both names read the defaults flag
            // and set both flags, so either name can be used by callers.
            get { return IgnoreBoundDefaults; }
            set { IgnoreBoundDefaults = IgnoreBoundRules = value; }
        }

        /// <summary>
        /// True if Bound Rules option should be ignored
        /// </summary>
        public bool IgnoreBoundRules
        {
            get { return IgnoreBoundRulesOption.Value; }
            set { IgnoreBoundRulesOption.Value = value; }
        }        

        /// <summary>
        /// True if Change Tracking option should be ignored
        /// </summary>
        public bool IgnoreChangeTracking
        {
            get { return IgnoreChangeTrackingOption.Value; }
            set { IgnoreChangeTrackingOption.Value = value; }
        }

        /// <summary>
        /// True if Checks option should be ignored
        /// </summary>
        public bool IgnoreChecks
        {
            get { return IgnoreChecksOption.Value; }
            set { IgnoreChecksOption.Value = value; }
        }

        /// <summary>
        /// True if Checks and Defaults options should be ignored
        /// </summary>
        public bool IgnoreChecksAndDefaults
        {
            // Reads only the checks flag; setting it writes checks and defaults together, so a
            // true value here does not prove defaults are ignored.
            get { return IgnoreChecks; }
            set { IgnoreChecks = IgnoreDefaults = value; }
        }

        /// <summary>
        /// True if Collations option should be ignored
        /// </summary>
        public bool IgnoreCollations
        {
            get { return IgnoreCollationsOption.Value; }
            set { IgnoreCollationsOption.Value = value; }
        }

        /// <summary>
        /// True if column orders should be ignored
        /// </summary>
        public bool IgnoreColumnOrders
        {
            get { return IgnoreColumnOrdersOption.Value; }
            set { IgnoreColumnOrdersOption.Value = value; }
        }
       

        /// <summary>
        /// True if constraint names should be ignored
        /// </summary>
        public bool IgnoreConstraintNames
        {
            get { return IgnoreConstraintNamesOption.Value; }
            set { IgnoreConstraintNamesOption.Value = value; }
        }

        /// <summary>
        /// True if Data Compression option should be ignored
        /// </summary>
        public bool IgnoreDataCompression
        {
            get { return IgnoreDataCompressionOption.Value; }
            set { IgnoreDataCompressionOption.Value = value; }
        }

        /// <summary>
        /// True if defaults are ignored
        /// </summary>
        public bool IgnoreDefaults
        {
            get { return IgnoreDefaultsOption.Value; }
            set { IgnoreDefaultsOption.Value = value; }
        }


        /// <summary>
        /// True if file groups are ignored.
        /// </summary>
        public bool IgnoreFileGroups
        {
            get { return IgnoreFileGroupsOption.Value; }
            set { IgnoreFileGroupsOption.Value = value; }
        }

        /// <summary>
        /// True if Ansi Padding option should be ignored
        /// </summary>
        public bool IgnoreAnsiPadding
        {
            get { return IgnoreAnsiPaddingOption.Value; }
            set { IgnoreAnsiPaddingOption.Value = value; }
        }

        /// <summary>
        /// True - ignore fill factor
        /// </summary>
        public bool IgnoreFillfactor
        {
            get { return IgnoreFillfactorOption.Value; }
            set { IgnoreFillfactorOption.Value = value; }
        }

        /// <summary>
        /// True - ignore foreign keys
        /// </summary>
        public bool IgnoreForeignKeys
        {
            get { return IgnoreForeignKeysOption.Value; }
            set { IgnoreForeignKeysOption.Value = value; }
        }

        /// <summary>
        /// True - ignore foreign keys actions
        /// </summary>
        public bool IgnoreForeignKeysActions
        {
            get { return IgnoreForeignKeysActionsOption.Value; }
            set { IgnoreForeignKeysActionsOption.Value = value; }
        }


        /// <summary>
        /// True - ignore full text indexes.
        /// </summary>
        public bool IgnoreFullTextIndexes
        {
            get { return IgnoreFullTextIndexesOption.Value; }
            set { IgnoreFullTextIndexesOption.Value = value; }
        }

        /// <summary>
        /// True if Idenity option should be ignored
        /// </summary>
        public bool IgnoreIdentity
        {
            get { return IgnoreIdentityOption.Value; }
            set { IgnoreIdentityOption.Value = value; }
        }

        /// <summary>
        /// True if identity seed and increment properties should be ignored
        /// </summary>
        public bool IgnoreIdentitySeedAndIncrement
        {
            get { return IgnoreIdentitySeedAndIncrementOption.Value; }
            set { IgnoreIdentitySeedAndIncrementOption.Value = value; }
        }

        /// <summary>
        /// True - ignore indexes.
        /// </summary>
        public bool IgnoreIndexes
        {
            get { return IgnoreIndexesOption.Value; }
            set { IgnoreIndexesOption.Value = value; }
        }

        /// <summary>
        /// True if indexes names should be ignored
        /// </summary>
        public bool IgnoreIndexesName
        {
            get { return IgnoreIndexesNameOption.Value; }
            set { IgnoreIndexesNameOption.Value = value; }
        }

        /// <summary>
        /// True if Index Lock option should be ignored
        /// </summary>
        public bool IgnoreIndexLock
        {
            get { return IgnoreIndexLockOption.Value; }
            set { IgnoreIndexLockOption.Value = value; }
        }

        /// <summary>
        /// True if Index Sort Order option should be ignored
        /// </summary>
        public bool IgnoreIndexSortOrder
        {
            get { return IgnoreIndexSortOrderOption.Value; }
            set { IgnoreIndexSortOrderOption.Value = value; }
        }

        /// <summary>
        /// True if Lock Escalation option should be ignored
        /// </summary>
        public bool IgnoreLockEscalation
        {
            get { return IgnoreLockEscalationOption.Value; }
            set { IgnoreLockEscalationOption.Value = value; }
        }

        /// <summary>
        /// True if Ignore Next File Groups (partitioning column) option should be ignored
        /// </summary>
        public bool IgnoreNextFileGroups
        {
            get { return IgnoreNextFileGroupsOption.Value; }
            set { IgnoreNextFileGroupsOption.Value = value; }
        }

        /// <summary>
        /// True if Not For Replication option should be ignored
        /// </summary>
        public bool IgnoreNotForReplication
        {
            get { return IgnoreNotForReplicationOption.Value; }
            set { IgnoreNotForReplicationOption.Value = value; }
        }

        /// <summary>
        /// True - ignore primary keys
        /// </summary>
        public bool IgnorePrimaryKeys
        {
            get { return IgnorePrimaryKeysOption.Value; }
            set { IgnorePrimaryKeysOption.Value = value; }
        }

        /// <summary>
        /// True - ignore extended table and column attributes.
        /// </summary>
        public bool IgnoreSecondaryAttributes
        {
            get { return IgnoreSecondaryAttributesOption.Value; }
            set { IgnoreSecondaryAttributesOption.Value = value; }
        }

        /// <summary>
        /// True - ignore index statistics.
        /// </summary>
        public bool IgnoreStatistics
        {
            get { return IgnoreStatisticsOption.Value; }
            set { IgnoreStatisticsOption.Value = value; }
        }

        /// <summary>
        /// True if uniques should be ignored
        /// </summary>
        public bool IgnoreUniques
        {
            get { return IgnoreUniquesOption.Value; }
            set { IgnoreUniquesOption.Value = value; }
        }

        /// <summary>
        /// True if user defined data types should be ignored
        /// </summary>
        public bool IgnoreUserDefinedDataTypes
        {
            get { return IgnoreUserDefinedDataTypesOption.Value; }
            set { IgnoreUserDefinedDataTypesOption.Value = value; }
        }

        /// <summary>
        /// True if with nocheck ALTER TABLE commands are ignored
        /// </summary>
        public bool IgnoreWithNoCheck
        {
            get { return IgnoreWithNoCheckOption.Value; }
            set { IgnoreWithNoCheckOption.Value = value; }
        }

        #endregion

        #region Private members

        /// <summary>
        /// If set to true, bound defaults are ignored.
        /// </summary>
        private BooleanOption IgnoreBoundDefaultsOption;

        /// <summary>
        /// If set to true, bound rules are ignored.
        /// </summary>
        private BooleanOption IgnoreBoundRulesOption;
        /// <summary>
        /// Backs IgnoreChangeTracking, registered as "IgnoreChangeTracking".
        /// </summary>
        private BooleanOption IgnoreChangeTrackingOption;

        /// <summary>
        /// If true, checks are ignored
        /// </summary>
        private BooleanOption IgnoreChecksOption;

        /// <summary>
        /// If true, differences in collations are ignored.
        /// </summary>
        private BooleanOption IgnoreCollationsOption;

        /// <summary>
        /// If true, column orders are ignored
        /// </summary>
        private BooleanOption IgnoreColumnOrdersOption;
        /// <summary>
        /// These fields are assigned once in the constructor and are expected to be non-null
        /// whenever a property is read.
        /// </summary>
        private BooleanOption IgnoreConstraintNamesOption;
        private BooleanOption IgnoreDataCompressionOption;

        /// <summary>
        /// If true, defaults are ignored
        /// </summary>
        private BooleanOption IgnoreDefaultsOption;

        /// <summary>
        /// If true, file groups are ignored.
        /// </summary>
        private BooleanOption IgnoreFileGroupsOption;

        private BooleanOption IgnoreAnsiPaddingOption;
        private BooleanOption IgnoreFillfactorOption;
        private BooleanOption IgnoreForeignKeysActionsOption;
        private BooleanOption IgnoreForeignKeysOption;
        private BooleanOption IgnoreFullTextIndexesOption;
        private BooleanOption IgnoreIdentityOption;
        private BooleanOption IgnoreIdentitySeedAndIncrementOption;
        private BooleanOption IgnoreIndexesNameOption;
        private BooleanOption IgnoreIndexesOption;
        private BooleanOption IgnoreIndexLockOption;
        private BooleanOption IgnoreIndexSortOrderOption;
        private BooleanOption IgnoreLockEscalationOption;

        /// <summary>
        /// If true, partitioning column settings are ignored.
        /// </summary>
        private BooleanOption IgnoreNextFileGroupsOption;
        private BooleanOption IgnoreNotForReplicationOption;

        /// <summary>
        /// If true, primary keys are ignored.
        /// </summary>
        private BooleanOption IgnorePrimaryKeysOption;

        /// <summary>
        /// If true, scripting for differences in extended attributes is ignored.
        /// </summary>
        private BooleanOption IgnoreSecondaryAttributesOption;
        private BooleanOption IgnoreStatisticsOption;
        private BooleanOption IgnoreUniquesOption;
        private BooleanOption IgnoreUserDefinedDataTypesOption;

        /// <summary>
        /// True if with nocheck ALTER TABLE commands should be ignored
        /// </summary>
        private BooleanOption IgnoreWithNoCheckOption;
        #endregion
    }
}
