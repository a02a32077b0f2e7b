/*
 * Groups twenty-nine on/off switches for table-level details a structure comparison may disregard,
 * covering constraints, keys, indexes, identity columns, storage settings and similar attributes.
 * The constructor creates each switch with CreateBooleanOption from a key and a default. It keeps
 * the BooleanOption in a private field, which a matching public bool property reads and writes.
 * Two extra properties, IgnoreBoundDefaultsAndRules and IgnoreChecksAndDefaults, set a pair of
 * switches together but read back only the first of the pair. Only IgnoreColumnOrders and
 * IgnoreFillfactor default to true.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureComparisonIgnoredTables : OptionGroup
    {
        #region Private
        /// <summary>
        /// Twenty-nine options in all; each is assigned once in the constructor and wrapped by one
        /// property of the same name without the Option suffix.
        /// </summary>
        private BooleanOption IgnoreLockEscalationOption, IgnoreAnsiPaddingOption, IgnoreBoundDefaultsOption, IgnoreBoundRulesOption;
        private BooleanOption IgnoreCollationsOption, IgnoreColumnOrdersOption, IgnoreChecksOption, IgnoreDefaultsOption;
        private BooleanOption IgnoreConstraintNamesOption, IgnoreFileGroupsOption, IgnoreDataCompressionOption, IgnoreChangeTrackingOption;
        private BooleanOption IgnoreForeignKeysOption, IgnoreFullTextIndexesOption, IgnoreIndexesNameOption, IgnoreIndexesOption;
        private BooleanOption IgnorePrimaryKeysOption, IgnoreSecondaryAttributesOption, IgnoreStatisticsOption, IgnoreUniquesOption;
        private BooleanOption IgnoreUserDefinedDataTypesOption, IgnoreFillfactorOption, IgnoreIndexSortOrderOption, IgnoreIndexLockOption;
        private BooleanOption IgnoreNotForReplicationOption, IgnoreWithNoCheckOption, IgnoreForeignKeysActionsOption;
        private BooleanOption IgnoreIdentitySeedAndIncrementOption, IgnoreIdentityOption;
        #endregion

        /// <summary>
        /// The key strings given here are the only link between a switch and its stored name, and
        /// one of them, for lock escalation, does not match its property name.
        /// </summary>
        public OptionsStructureComparisonIgnoredTables()
        {
            IgnoreIndexSortOrderOption = CreateBooleanOption("IgnoreIndexSortOrder", false);
            IgnoreChecksOption = CreateBooleanOption("IgnoreChecks", false);
            IgnoreDefaultsOption = CreateBooleanOption("IgnoreDefaults", false);
            IgnoreCollationsOption = CreateBooleanOption("IgnoreCollations", false);
            IgnoreChangeTrackingOption = CreateBooleanOption("IgnoreChangeTracking", false);
            // Defaults to true, one of only two switches in this group that start on.
            IgnoreColumnOrdersOption = CreateBooleanOption("IgnoreColumnOrders", true);
            IgnoreConstraintNamesOption = CreateBooleanOption("IgnoreConstraintNames", false);
            IgnoreFileGroupsOption = CreateBooleanOption("IgnoreFileGroups", false);
            IgnoreDataCompressionOption = CreateBooleanOption("IgnoreDataCompression", false);
            IgnoreForeignKeysOption = CreateBooleanOption("IgnoreForeignKeys", false);
            IgnoreForeignKeysActionsOption = CreateBooleanOption("IgnoreForeignKeysActions", false);
            // The other switch that starts on; every remaining option in this constructor defaults
            // to false.
            IgnoreFillfactorOption = CreateBooleanOption("IgnoreFillfactor", true);
            IgnoreFullTextIndexesOption = CreateBooleanOption("IgnoreFullTextIndexes", false);
            IgnoreIdentitySeedAndIncrementOption = CreateBooleanOption("IgnoreIdentitySeedAndIncrement", false);
            IgnoreIdentityOption = CreateBooleanOption("IgnoreIdentity", false);
            IgnoreIndexesNameOption = CreateBooleanOption("IgnoreIndexesName", false);
            IgnoreIndexesOption = CreateBooleanOption("IgnoreIndexes", false);
            IgnoreNotForReplicationOption = CreateBooleanOption("IgnoreNotForReplication", false);
            IgnoreIndexLockOption = CreateBooleanOption("IgnoreIndexLock", false);
            IgnorePrimaryKeysOption = CreateBooleanOption("IgnorePrimaryKeys", false);
            IgnoreSecondaryAttributesOption = CreateBooleanOption("IgnoreSecondaryAttributes", false);
            IgnoreStatisticsOption = CreateBooleanOption("IgnoreStatistics", false);
            IgnoreUniquesOption = CreateBooleanOption("IgnoreUniques", false);
            IgnoreUserDefinedDataTypesOption = CreateBooleanOption("IgnoreUserDefinedDataTypes", false);
            IgnoreWithNoCheckOption = CreateBooleanOption("IgnoreWithNoCheck", false);
            // Stored under the key "IgnoreEscalation", not "IgnoreLockEscalation", so anything
            // looking this option up by key must use the shorter string.
            IgnoreLockEscalationOption = CreateBooleanOption("IgnoreEscalation", false);
            IgnoreAnsiPaddingOption = CreateBooleanOption("IgnoreAnsiPadding", false);
            // Bound defaults and bound rules are separate options, even though
            // IgnoreBoundDefaultsAndRules sets both at once.
            IgnoreBoundDefaultsOption = CreateBooleanOption("IgnoreBoundDefaults", false);
            IgnoreBoundRulesOption = CreateBooleanOption("IgnoreBoundRules", false);
        }

        /// <summary>
        /// Combined switch with no option of its own. The getter reports only IgnoreBoundDefaults:
        /// after IgnoreBoundRules = true and IgnoreBoundDefaults = false, it returns false even
        /// though one of the pair is on.
        /// </summary>
        public bool IgnoreBoundDefaultsAndRules
        {
            get { return IgnoreBoundDefaults; }
            // The chained assignment sets IgnoreBoundRules first, then IgnoreBoundDefaults, both
            // to the same value, so right after a set the getter reflects the whole pair.
            set { IgnoreBoundDefaults = IgnoreBoundRules = value; }
        }

        public bool IgnoreLockEscalation
        {
            get { return IgnoreLockEscalationOption.Value; }
            set { IgnoreLockEscalationOption.Value = value; }
        }

        public bool IgnoreAnsiPadding
        {
            get { return IgnoreAnsiPaddingOption.Value; }
            set { IgnoreAnsiPaddingOption.Value = value; }
        }

        public bool IgnoreBoundDefaults
        {
            get { return IgnoreBoundDefaultsOption.Value; }
            set { IgnoreBoundDefaultsOption.Value = value; }
        }

        public bool IgnoreBoundRules
        {
            get { return IgnoreBoundRulesOption.Value; }
            set { IgnoreBoundRulesOption.Value = value; }
        }

        public bool IgnoreCollations
        {
            get { return IgnoreCollationsOption.Value; }
            set { IgnoreCollationsOption.Value = value; }
        }

        public bool IgnoreColumnOrders
        {
            get { return IgnoreColumnOrdersOption.Value; }
            set { IgnoreColumnOrdersOption.Value = value; }
        }

        public bool IgnoreChecks
        {
            get { return IgnoreChecksOption.Value; }
            set { IgnoreChecksOption.Value = value; }
        }

        public bool IgnoreDefaults
        {
            get { return IgnoreDefaultsOption.Value; }
            set { IgnoreDefaultsOption.Value = value; }
        }

        /// <summary>
        /// Same pattern as IgnoreBoundDefaultsAndRules: the getter returns IgnoreChecks alone, so
        /// with IgnoreChecks false and IgnoreDefaults true it reads false.
        /// </summary>
        public bool IgnoreChecksAndDefaults
        {
            get { return IgnoreChecks; }
            // Sets IgnoreDefaults and then IgnoreChecks to the value, bringing both into line.
            set { IgnoreChecks = IgnoreDefaults = value; }
        }

        public bool IgnoreConstraintNames
        {
            get { return IgnoreConstraintNamesOption.Value; }
            set { IgnoreConstraintNamesOption.Value = value; }
        }

        public bool IgnoreFileGroups
        {
            get { return IgnoreFileGroupsOption.Value; }
            set { IgnoreFileGroupsOption.Value = value; }
        }

        public bool IgnoreDataCompression
        {
            get { return IgnoreDataCompressionOption.Value; }
            set { IgnoreDataCompressionOption.Value = value; }
        }

        public bool IgnoreChangeTracking
        {
            get { return IgnoreChangeTrackingOption.Value; }
            set { IgnoreChangeTrackingOption.Value = value; }
        }

        /// <summary>
        /// Independent of IgnoreForeignKeysActions: turning this on leaves that option unchanged,
        /// and neither property reads the other.
        /// </summary>
        public bool IgnoreForeignKeys
        {
            get { return IgnoreForeignKeysOption.Value; }
            set { IgnoreForeignKeysOption.Value = value; }
        }

        public bool IgnoreFullTextIndexes
        {
            get { return IgnoreFullTextIndexesOption.Value; }
            set { IgnoreFullTextIndexesOption.Value = value; }
        }

        public bool IgnoreIndexesName
        {
            get { return IgnoreIndexesNameOption.Value; }
            set { IgnoreIndexesNameOption.Value = value; }
        }

        /// <summary>
        /// Independent of IgnoreIndexesName, IgnoreIndexSortOrder and IgnoreIndexLock, each of
        /// which keeps its own value whatever this one holds.
        /// </summary>
        public bool IgnoreIndexes
        {
            get { return IgnoreIndexesOption.Value; }
            set { IgnoreIndexesOption.Value = value; }
        }

        public bool IgnorePrimaryKeys
        {
            get { return IgnorePrimaryKeysOption.Value; }
            set { IgnorePrimaryKeysOption.Value = value; }
        }

        public bool IgnoreSecondaryAttributes
        {
            get { return IgnoreSecondaryAttributesOption.Value; }
            set { IgnoreSecondaryAttributesOption.Value = value; }
        }

        public bool IgnoreStatistics
        {
            get { return IgnoreStatisticsOption.Value; }
            set { IgnoreStatisticsOption.Value = value; }
        }

        public bool IgnoreUniques
        {
            get { return IgnoreUniquesOption.Value; }
            set { IgnoreUniquesOption.Value = value; }
        }

        public bool IgnoreUserDefinedDataTypes
        {
            get { return IgnoreUserDefinedDataTypesOption.Value; }
            set { IgnoreUserDefinedDataTypesOption.Value = value; }
        }

        public bool IgnoreFillfactor
        {
            get { return IgnoreFillfactorOption.Value; }
            set { IgnoreFillfactorOption.Value = value; }
        }

        public bool IgnoreIndexSortOrder
        {
            get { return IgnoreIndexSortOrderOption.Value; }
            set { IgnoreIndexSortOrderOption.Value = value; }
        }

        public bool IgnoreIndexLock
        {
            get { return IgnoreIndexLockOption.Value; }
            set { IgnoreIndexLockOption.Value = value; }
        }

        public bool IgnoreNotForReplication
        {
            get { return IgnoreNotForReplicationOption.Value; }
            set { IgnoreNotForReplicationOption.Value = value; }
        }

        public bool IgnoreWithNoCheck
        {
            get { return IgnoreWithNoCheckOption.Value; }
            set { IgnoreWithNoCheckOption.Value = value; }
        }

        public bool IgnoreForeignKeysActions
        {
            get { return IgnoreForeignKeysActionsOption.Value; }
            set { IgnoreForeignKeysActionsOption.Value = value; }
        }

        public bool IgnoreIdentitySeedAndIncrement
        {
            get { return IgnoreIdentitySeedAndIncrementOption.Value; }
            set { IgnoreIdentitySeedAndIncrementOption.Value = value; }
        }

        /// <summary>
        /// Separate from IgnoreIdentitySeedAndIncrement; setting one leaves the other as it was, so
        /// both must be set to change both.
        /// </summary>
        public bool IgnoreIdentity
        {
            get { return IgnoreIdentityOption.Value; }
            set { IgnoreIdentityOption.Value = value; }
        }
    }
}
