using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// This class contains all comparison advanced options
    /// </summary>
    public class ComparisonOptions
    {
        /// <summary>
        /// Adds create with encryption to stored procedures, triggers, views and UDFs
        /// </summary>
        public bool AddWithEncryption { get; set; }

        /// <summary>
        /// Add the author header to the file
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Specify whether to include in the script "IF NOT EXISTS" clause to foreign key constraint and trigger definitions
        /// </summary>
        public bool CheckForExistence { get; set; }

        /// <summary>
        /// Specify whether to include DDL (data definition language) trigger in the script
        /// </summary>
        public bool DisableDdlTriggers { get; set; }

        /// <summary>
        /// Add the date and time to the file
        /// </summary>
        public bool HeaderDateTime { get; set; }

        /// <summary>
        /// Allows ignoring ANSI options during comparison
        /// </summary>
        public bool IgnoreANSIOptions { get; set; }

        /// <summary>
        /// Allows ignoring ANSI padding during comparison
        /// </summary>
        public bool IgnoreAnsiPadding { get; set; }

        /// <summary>
        /// Allows to ignore authorization during comparison
        /// </summary>
        public bool IgnoreAuthorization { get; set; }

        /// <summary>
        /// Allows ignoring bound defaults and rules during comparison
        /// </summary>
        public bool IgnoreBoundDefaultsAndRules { get; set; }

        /// <summary>
        /// Allows ignoring case during comparison
        /// </summary>
        public bool IgnoreCase { get; set; }

        /// <summary>
        /// Allows ignoring case in object names during comparison
        /// </summary>
        public bool IgnoreCaseInNames { get; set; }

        /// <summary>
        /// Allows ignoring change tracking during comparison
        /// </summary>
        public bool IgnoreChangeTracking { get; set; }

        /// <summary>
        /// Allows ignoring checks and defaults in table during comparison
        /// </summary>
        public bool IgnoreChecksAndDefaults { get; set; }

        /// <summary>
        /// Allows ignoring collations during comparison
        /// </summary>
        public bool IgnoreCollations { get; set; }

        /// <summary>
        /// Allows ignoring column orders during comparison
        /// </summary>
        public bool IgnoreColumnOrders { get; set; }

        /// <summary>
        /// Allows ignoring comments during comparison
        /// </summary>
        public bool IgnoreComments { get; set; }

        /// <summary>
        /// Allows ignoring constraint names during comparison
        /// </summary>
        public bool IgnoreConstraintNames { get; set; }

        /// <summary>
        /// Allows ignoring data compression during comparison
        /// </summary>
        public bool IgnoreDataCompression { get; set; }

        /// <summary>
        /// Allows ignoring Dml triggers order during comparison
        /// </summary>
        public bool IgnoreDmlTriggersOrder { get; set; }

        /// <summary>
        /// Allows ignoring extended properties during comparison
        /// </summary>
        public bool IgnoreExtendedProperties { get; set; }

        /// <summary>
        /// Allows ignoring file groups during comparison
        /// </summary>
        public bool IgnoreFileGroups { get; set; }
        
        /// <summary>
        /// Allows ignoring fillfactor during comparison
        /// </summary>
        public bool IgnoreFillfactor { get; set; }

        /// <summary>
        /// Allows ignoring foreign keys during comparison
        /// </summary>
        public bool IgnoreForeignKeys { get; set; }
        
        /// <summary>
        /// Allows ignoring foreign keys actions during comparison
        /// </summary>
        public bool IgnoreForeignKeysActions { get; set; }

        /// <summary>
        /// Allows ignoring full text indexes during comparison
        /// </summary>
        public bool IgnoreFullTextIndexes { get; set; }

        /// <summary>
        /// Allows ignoring identity during comparison
        /// </summary>
        public bool IgnoreIdentity { get; set; }

        /// <summary>
        /// Allows ignoring identity seed and increment during comparison
        /// </summary>
        public bool IgnoreIdentitySeedAndIncrement { get; set; }

        /// <summary>
        /// Allows ignoring indexes during comparison
        /// </summary>
        public bool IgnoreIndexes { get; set; }

        /// <summary>
        /// Allows ignoring indexes name during comparison
        /// </summary>
        public bool IgnoreIndexesName { get; set; }

        /// <summary>
        /// Allows ignoring index lock during comparison
        /// </summary>
        public bool IgnoreIndexLock { get; set; }

        /// <summary>
        /// Allows ignoring index sort order during comparison
        /// </summary>
        public bool IgnoreIndexSortOrder { get; set; }

        /// <summary>
        /// Allows ignoring lock escalation during comparison
        /// </summary>
        public bool IgnoreLockEscalation { get; set; }

        /// <summary>
        /// Allows ignoring not for replication during comparison
        /// </summary>
        public bool IgnoreNotForReplication { get; set; }

        /// <summary>
        /// Allows ignoring permissions during comparison
        /// </summary>
        public bool IgnorePermissions { get; set; }

        /// <summary>
        /// Allows ignoring primary keys during comparison
        /// </summary>
        public bool IgnorePrimaryKeys { get; set; }

        /// <summary>
        /// Allows ignoring replication triggers during comparison
        /// </summary>
        public bool IgnoreReplicationTriggers { get; set; }

        /// <summary>
        /// Allows ignoring secondary attributes during comparison
        /// </summary>
        public bool IgnoreSecondaryAttributes { get; set; }

        /// <summary>
        /// Allows ignoring space during comparison
        /// </summary>
        public bool IgnoreSpace { get; set; }

        /// <summary>
        /// Allows ignoring statistics during comparison
        /// </summary>
        public bool IgnoreStatistics { get; set; }

        /// <summary>
        /// Allows ignoring system objects during comparison
        /// </summary>
        public bool IgnoreSystemObjects { get; set; }

        /// <summary>
        /// Allows ignoring system statistics during comparison
        /// Always true
        /// </summary>
        public bool IgnoreSystemStatistics => true;

        /// <summary>
        /// Allows ignoring uniques during comparison
        /// </summary>
        public bool IgnoreUniques { get; set; }

        /// <summary>
        /// Allows ignoring user defined data types during comparison
        /// </summary>
        public bool IgnoreUserDefinedDataTypes { get; set; }

        /// <summary>
        /// Allows ignoring with encryption during comparison
        /// </summary>
        public bool IgnoreWithEncryption { get; set; }

        /// <summary>
        /// Allows ignoring with no check during comparison
        /// </summary>
        public bool IgnoreWithNoCheck { get; set; }

        /// <summary>
        /// Include dependent objects
        /// </summary>
        public bool IncludeDependentObjects { get; set; }

        /// <summary>
        /// Include the errors block
        /// </summary>
        public bool IncludeError { get; set; }

        /// <summary>
        /// Add the legal header to the file
        /// </summary>
        public string Legal { get; set; }

        /// <summary>
        /// Indicates whether owner is included in the script
        /// </summary>
        public bool ManageOwners { get; set; }

        /// <summary>
        /// Indicates whether owner is included in the script
        /// </summary>
        public IncludingOwners OwnersIncludingType { get; set; }

        /// <summary>
        /// Suppress object level comments and comments spanning multiple lines in the script
        /// </summary>
        public bool SuppressComments { get; set; }

        /// <summary>
        /// Suppress print statements in the script
        /// </summary>
        public bool SuppressPrintStatements { get; set; }

        /// <summary>
        /// Suppress script header containing comparison details and the date / time the script was generated
        /// </summary>
        public bool SuppressScriptHeader { get; set; }

        /// <summary>
        /// Add the author header to the file
        /// </summary>
        public bool UseAuthorHeader { get; set; }

        /// <summary>
        /// Generate scripts which use drop + create statements instead of alter
        /// </summary>
        public bool UseDropCreateInsteadOfAlter { get; set; }

        /// <summary>
        /// Generate scripts which use drop + create tables statements instead of alter
        /// </summary>
        public bool UseDropCreateInsteadOfAlterTables { get; set; }

        /// <summary>
        /// Add the legal header to the file
        /// </summary>
        public bool UseLegalHeader { get; set; }
    }
}
