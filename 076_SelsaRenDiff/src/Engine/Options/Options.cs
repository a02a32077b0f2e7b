/*
 * Gathers the diff engine's comparison, synchronization, loading and scripting settings into one
 * object that implements IScriptingOptions. Most properties forward to a field on one of the
 * readonly option group objects declared at the end of the class. Some live on this instance as
 * auto-properties. The author, legal and header flags sit in static fields that every instance
 * shares. The constructor registers the groups in AllOptions, which GetOption, OptionExists and
 * SetDefaults scan, and in the smaller SerializedOptions list, which OptionsToXml and
 * OptionsFromXml walk to turn group state into an XML string and back. JSON persistence carries
 * that XML string through the private JsonProperty, so SaveToJsonProperty must run before
 * serializing.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Helper;
using Newtonsoft.Json;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// With OptIn, Json.NET writes only members marked with JsonProperty, which here is only the
    /// private JsonProperty string. Every other setting reaches JSON only if its group is in
    /// SerializedOptions and so inside that XML text.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Options: DiffBaseClass, IScriptingOptions
    {
        #region Fields

        /// <summary>
        /// Static, so Author on any instance, DefaultOptions included, reads and writes this one
        /// value. It starts from a resource string until Author is assigned.
        /// </summary>
        private static string author = Properties.strings.InsertAuthorName;
        /// <summary>
        /// Backing flag for UseAuthor; because it is static, changing it on one instance changes it
        /// for all of them.
        /// </summary>
        private static bool s_useAuthor = true;
        private static bool s_useLegal = true;
        /// <summary>
        /// Starts as the INSERT_LEGAL_TAG placeholder text until Legal is assigned; shared by all
        /// instances like the other static fields.
        /// </summary>
        private static string legal = INSERT_LEGAL_TAG;
        /// <summary>
        /// Backing flag for UseHeaderDateTime, shared across every instance.
        /// </summary>
        private static bool s_useHeaderDateTime = true;

        //Default database name for project, profile or saved sync should be activated only
        //after opening project, profile or saved sync because of saving database name to project
        public bool DefaultDatabaseNameInited { get; set; } = true;

        //Common Output Parameters
        public bool Is2kCompatible { get; set; } = true;
        /// <summary>
        /// This and the other auto-properties here belong to this instance only. OptionsToXml
        /// writes group state alone, so these values are not carried by AsXmlString or the JSON
        /// property, and SetDefaults does not reset them.
        /// </summary>
        public bool ProcessDatasourcesAsNotEmpty { get; set; } = true;
        public bool ReloadObjectsToScripter { get; set; } = true;

        //Loading Object Options
        public bool AlwaysLoadUsersAndSchemas { get; set; } = true;
        public bool DontDropReferencesForTables { get; set; } = true;

        /// <summary>
        /// If TRUE, fulltext indexes will be scripted separately
        /// from table definitions
        /// </summary>
        public bool DontScriptFulltextIndexesInsideTable { get; set; } = true;

        //Scripting Object Options
        public bool EnforceSyncingSubobjectsNames { get; set; } = true;
        /// <summary>
        /// Kept apart from Load; changing this flag does not touch the Assembly entry that the
        /// constructor adds to Load, and the reverse holds too.
        /// </summary>
        public bool LoadCLRObjects { get; set; } = true;
        /// <summary>
        /// RequiredScriptCompatibility and ScriptCompatibility both start at Sql2000, and nothing
        /// in this class keeps one in step with the other.
        /// </summary>
        public ScriptCompatibilityLevel RequiredScriptCompatibility { get; set; } = ScriptCompatibilityLevel.Sql2000;
        public bool ScriptAssemblyFiles { get; set; } = true;
        public ScriptCompatibilityLevel ScriptCompatibility { get; set; } = ScriptCompatibilityLevel.Sql2000;
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so scripts written with this default use
        /// two-byte code units.
        /// </summary>
        public Encoding ScriptEncoding { get; set; } = Encoding.Unicode;
        /// <summary>
        /// The Sync default matters: while ScriptType is Sync, SuppressComments,
        /// SuppressPrintStatements, SuppressScriptHeader and SuppressMessagesForEqual all read
        /// true, whatever values they hold.
        /// </summary>
        public ObjectScriptType ScriptType { get; set; } = ObjectScriptType.Sync;

        /// <summary>
        /// Keeps the value from the SelsaRen.Common.Options#UseFn and make
        /// to save it as extended property value (in case value is checked).
        /// It is important to have only one configuration value to be saved in FN
        /// since each change in it will restart the application (and reload registry).
        /// Not shown in any UI
        /// </summary>
        public bool UseFnListExtendedProperty { get; set; } = true;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Field initializers have already run when this body starts, so every readonly group
        /// object exists and can be registered. The body only wires the groups into the two lists
        /// and builds the load option.
        /// </summary>
        public Options()
        {
            //--- Structure Sync. Options and actually all options ---

            //Common Options
            AllOptions.Add(CommonGeneral);
            // AllOptions order is the search order of GetOption and OptionExists: if two groups
            // defined the same option name, the group added earlier would answer.
            AllOptions.Add(CommonOutputScript);

            //Structure Comparison Options
            AllOptions.Add(StructureComparisonIgnoredOthers);
            AllOptions.Add(StructureComparisonIgnoredTables);
            AllOptions.Add(StructureComparisonOwners);
            AllOptions.Add(StructureRenaming);

            //Structure Synchronization Options
            AllOptions.Add(StructureSynchronization);
            AllOptions.Add(StructureSynchronizationOwners);
            AllOptions.Add(StructureSynchronizationBackup);
            // StructureLoadingObjects is in AllOptions but is never added to SerializedOptions.
            // Its options can be read, set and reset by name, but they never appear in the XML.
            AllOptions.Add(StructureLoadingObjects);
            AllOptions.Add(PreSynchronizationOptions);
            AllOptions.Add(PreProcessingScript);
            AllOptions.Add(PostProcessingScript);
            // CoreState is likewise only in AllOptions, so it takes part in name lookup and
            // SetDefaults but not in OptionsToXml or OptionsFromXml.
            AllOptions.Add(CoreState);
            AllOptions.Add(Package);
            AllOptions.Add(ScriptHeader);

            //Options that are serialized and stored in profiles
            SerializedOptions.Add(CommonGeneral);
            // SerializedOptions holds 14 of the 16 groups in AllOptions. This order is the order
            // their fragments appear inside the Options element and the order OptionsFromXml hands
            // the text to them.
            SerializedOptions.Add(CommonOutputScript);
            SerializedOptions.Add(StructureComparisonIgnoredOthers);
            SerializedOptions.Add(StructureComparisonIgnoredTables);
            SerializedOptions.Add(StructureComparisonOwners);
            SerializedOptions.Add(StructureRenaming);
            SerializedOptions.Add(StructureSynchronization);
            SerializedOptions.Add(StructureSynchronizationBackup);
            SerializedOptions.Add(StructureSynchronizationOwners);
            SerializedOptions.Add(PreSynchronizationOptions);
            SerializedOptions.Add(PreProcessingScript);
            SerializedOptions.Add(PostProcessingScript);
            SerializedOptions.Add(Package);
            SerializedOptions.Add(ScriptHeader);
        
            // Load is built from the StructureLoadingObjects group, and neither load nor that
            // group is walked by OptionsToXml. The per-class flags read through Load are therefore
            // not written to this class's XML.
            load = new DiffLoadOption(StructureLoadingObjects);

            // Registers 25 object classes with Load. The LoadXxx properties that index Load use
            // classes from this list, while the login, alert, job, operator, linked-server and
            // backup-device properties return a constant false instead of reading their entries.
            Load.Add(SqlObjClass.User);
            Load.Add(SqlObjClass.Role);
            Load.Add(SqlObjClass.DataType);
            Load.Add(SqlObjClass.Default);
            Load.Add(SqlObjClass.Rule);
            Load.Add(SqlObjClass.Function);
            Load.Add(SqlObjClass.Procedure);
            Load.Add(SqlObjClass.Trigger);
            Load.Add(SqlObjClass.View);
            Load.Add(SqlObjClass.Table);
            Load.Add(SqlObjClass.AppRole);
            Load.Add(SqlObjClass.Login);
            Load.Add(SqlObjClass.Alert);
            Load.Add(SqlObjClass.Operator);
            Load.Add(SqlObjClass.Job);
            Load.Add(SqlObjClass.LinkedServer);
            Load.Add(SqlObjClass.BackupDevice);
            Load.Add(SqlObjClass.FileGroup);
            Load.Add(SqlObjClass.Assembly);
            Load.Add(SqlObjClass.Synonym);
            Load.Add(SqlObjClass.XmlSchemaCollection);
            Load.Add(SqlObjClass.SearchPropertyList);
            Load.Add(SqlObjClass.Sequence);
            Load.Add(SqlObjClass.PartitionFunction);
            Load.Add(SqlObjClass.PartitionScheme);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Like most properties in this class, this one forwards to a field of a group object. The
        /// value lives in StructureRenaming, so SetDefaults and the XML round trip act on it.
        /// </summary>
        public bool AssociateSimilar
        {
            get => StructureRenaming.AssociateSimilar;
            set => StructureRenaming.AssociateSimilar = value;
        }

        /// <summary>
        /// The getter builds a fresh XML string on every read. The setter ignores null or empty
        /// input, so assigning an empty string keeps the current values instead of resetting them;
        /// any other string goes to every serialized group.
        /// </summary>
        public string AsXmlString
        {
            get => OptionsToXml();
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                OptionsFromXml(value);
            }
        }

        public bool AutoCompare
        {
            get => CommonGeneral.AutoCompare;
            set => CommonGeneral.AutoCompare = value;
        }

        /// <summary>
        /// Backup also feeds ScriptBackupCode and, through it, UseComplexErrorHandlingBlock, so
        /// turning it off turns both of those off.
        /// </summary>
        public bool Backup
        {
            get => StructureSynchronizationBackup.Backup;
            set => StructureSynchronizationBackup.Backup = value;
        }

        public string BackupPath
        {
            get => StructureSynchronizationBackup.BackupPath;
            set => StructureSynchronizationBackup.BackupPath = value;
        }

        /// <summary>
        /// A plain auto-property with no group behind it, so it is neither reset by SetDefaults nor
        /// carried in the XML; the same holds for the other auto-properties below.
        /// </summary>
        public bool CheckDifferencesInNameOwner { get; set; }

        public bool CheckObjectBeforeCreate { get; set; }

        public bool CheckObjectBeforeDrop { get; set; }

        public FilteringOwners CompareObjectsOwnedBy
        {
            get => StructureComparisonOwners.CompareObjectsOwnedBy;
            set => StructureComparisonOwners.CompareObjectsOwnedBy = value;
        }

        public bool CreateDiffSnapshotPriorSync
        {
            get => PreSynchronizationOptions.CreateDiffSnapshot;
            set => PreSynchronizationOptions.CreateDiffSnapshot = value;
        }

        public bool CreateRollbackScriptPriorSync { get => PreSynchronizationOptions.CreateRollback; set => PreSynchronizationOptions.CreateRollback = value; }

        public bool CreateSnapshotPriorSync { get => PreSynchronizationOptions.CreateSnapshot; set => PreSynchronizationOptions.CreateSnapshot = value; }

        /// <summary>
        /// No range check is made here, so any int, negative values included, is passed on to
        /// StructureRenaming as it stands.
        /// </summary>
        public int DegreeOfSimilarity { get => StructureRenaming.DegreeOfSimilarity; set => StructureRenaming.DegreeOfSimilarity = value; }

        public string DiffSnapshotFileName { get => PreSynchronizationOptions.DiffSnapshotFileName; set => PreSynchronizationOptions.DiffSnapshotFileName = value; }

        /// <summary>
        ///   If TRUE - 
        ///         1. Procedures, Triggers and Types will be always created after
        ///         CLR Assemblies and Functions;
        ///         2. All createable objects (Tables, DataTypes,
        ///         Defaults, Rules, UDF, Fulltext Indexes and so on)
        ///         are created before BCP, length of any column's
        ///         is enforced for UDType, so VARCHAR(5)
        ///         can be saved as VARCHAR(255) and in this
        ///         and BCP will fail.So, before BCPing data,
        ///         we should script pre-create objects
        ///         without constraints that can cause errors
        ///         since pre-sync script will still contain
        ///         Create statements for Tables and other objects
        ///         that are pre-scripted but  not failed because
        ///         of Exists checks.
        /// </summary>
        public bool EnforceScriptingIgnoredSubobjects { get; set; } = false;

        /// <summary>
        ///   If TRUE - another way of ignoring database properties in comparison,
        ///   Db properties will be compared, but in script those statements will
        ///   be commented and only the reason for comment will be the name of
        ///   the database property that are commented.
        /// </summary>
        public bool IgnoreDatabaseProperties
        {
            get => StructureComparisonIgnoredOthers.IgnoreDatabaseProperties;
            set => StructureComparisonIgnoredOthers.IgnoreDatabaseProperties = value;
        }

        //Common options

        public bool IgnoreInvalidObjects
        {
            get => StructureComparisonIgnoredOthers.IgnoreInvalidObjects;
            set => StructureComparisonIgnoredOthers.IgnoreInvalidObjects = value;
        }

        public bool IgnoreNewObjects
        {
            get => StructureComparisonIgnoredOthers.IgnoreNewObjects;
            set => StructureComparisonIgnoredOthers.IgnoreNewObjects = value;
        }

        public bool IgnoreNextFileGroups
        {
            get => StructureComparisonIgnoredTables.IgnoreNextFileGroups;
            set => StructureComparisonIgnoredTables.IgnoreNextFileGroups = value;
        }

        public bool IgnoreReformattingObjectNames { get; set; }

        public bool IgnoreServerAndDatabaseInSynonyms
        {
            get => StructureComparisonIgnoredOthers.IgnoreServerAndDatabaseInSynonyms;
            set => StructureComparisonIgnoredOthers.IgnoreServerAndDatabaseInSynonyms = value;
        }

        public bool IgnoreSystemObjects
        {
            get => StructureComparisonIgnoredOthers.IgnoreSystemObjects;
            set => StructureComparisonIgnoredOthers.IgnoreSystemObjects = value;
        }

        /// <summary>
        /// Fixed at true and read-only; callers always see true and have no way to change it.
        /// </summary>
        public bool IgnoreSystemStatistics => true;

        public bool IncludeDependentObjects
        {
            get => StructureSynchronization.IncludeDependentObjects;
            set => StructureSynchronization.IncludeDependentObjects = value;
        }

        public long IncludeForSyncBitwise { get => PreSynchronizationOptions.IncludeForSyncBitwise; set => PreSynchronizationOptions.IncludeForSyncBitwise = value; }

        /// <summary>
        /// During JSON serialization Json.NET reads m_jsonProperty as it stands, so
        /// SaveToJsonProperty must refresh it first; otherwise the output holds an empty or stale
        /// string. During deserialization the setter stores the text and, when it is non-empty,
        /// pushes it into the serialized groups.
        /// </summary>
        [JsonProperty("Options")]
        private string JsonProperty
        {
            get => m_jsonProperty;
            set
            {
                // The raw text is stored even when it is empty, so reading it back returns exactly
                // what was assigned until SaveToJsonProperty replaces it.
                m_jsonProperty = value;
                if (!string.IsNullOrEmpty(m_jsonProperty))
                    OptionsFromXml(m_jsonProperty);
            }
        }

        public MatchingOwners MatchingObjOwners
        {
            get => StructureComparisonOwners.MatchingObjOwners;
            set => StructureComparisonOwners.MatchingObjOwners = value;
        }

        public IncludingOwners OwnersIncludingType
        {
            get => StructureSynchronizationOwners.OwnersIncludingType;
            set => StructureSynchronizationOwners.OwnersIncludingType = value;
        }

        public string RollbackScriptFileName { get => PreSynchronizationOptions.RollbackFileName; set => PreSynchronizationOptions.RollbackFileName = value; }

        public string RollbackScriptFilePath { get => PreSynchronizationOptions.RollbackFilePath; set => PreSynchronizationOptions.RollbackFilePath = value; }

        /// <summary>
        /// True only when both StructureSynchronization.ScriptUseForDatabase and Backup are set.
        /// For example, Backup true with ScriptUseForDatabase false yields false.
        /// </summary>
        public bool ScriptBackupCode => StructureSynchronization.ScriptUseForDatabase && Backup;

        public string SnapshotFileName
        {
            get => PreSynchronizationOptions.SnapshotFileName;
            set => PreSynchronizationOptions.SnapshotFileName = value;
        }

        public string SnapshotFilePath
        {
            get => PreSynchronizationOptions.SnapshotFilePath;
            set => PreSynchronizationOptions.SnapshotFilePath = value;
        }

        /// <summary>
        /// Example: with ScriptType at its Sync default, setting this to false stores false in its
        /// group, yet the getter still returns true. Once ScriptType moves away from Sync, the
        /// stored false becomes visible. Both accessors go through GetOption, which throws
        /// DiffApplicationException if no registered group defines the name.
        /// </summary>
        public bool SuppressMessagesForEqual
        {
            get
            {
                if (ScriptType == ObjectScriptType.Sync)
                    return true;

                return GetOptionAsBoolean("SuppressMessagesForEqual");
            }
            set => GetOption("SuppressMessagesForEqual").AsBoolean = value;
        }

        public bool TreatEncryptedObjectsAsDifferent { get; set; }

        /// <summary>
        /// Obsolete - Use author needs a string value to write author name
        /// </summary>
        public bool UseAuthor
        {
            // Reads and writes the static s_useAuthor, so every instance reports the same value.
            get => s_useAuthor;
            set => s_useAuthor = value;
        }

        /// <summary>
        /// Generate Drop<obj> Create<obj> instead alter.
        /// Applies to FNs, Procedures, Triggers and Types
        /// </summary>
        public bool UseDropCreateInsteadOfAlter { get => StructureSynchronization.UseDropCreateInsteadOfAlter; set => StructureSynchronization.UseDropCreateInsteadOfAlter = value; }

        /// <summary>
        /// Generates Drop Table/ Create Table instead of Alter statements
        /// </summary>
        public bool UseDropCreateInsteadOfAlterTables { get => StructureSynchronization.UseDropCreateInsteadOfAlterTables; set => StructureSynchronization.UseDropCreateInsteadOfAlterTables = value; }

        /// <summary>
        /// Obsolete - Use header date time needs a string value to write a custom date time
        /// </summary>
        public bool UseHeaderDateTime
        {
            get => s_useHeaderDateTime;
            set => s_useHeaderDateTime = value;
        }

        /// <summary>
        /// Obsolete - Use legal needs a string value to write legal comments comments
        /// </summary>
        public bool UseLegal
        {
            get => s_useLegal;
            set => s_useLegal = value;
        }

        #endregion Properties

        #region Properties IScriptingOptions

        public bool AddOwnerCommentForParser { get; set; }

        //Scripting Object Options
        public bool AddWithEncryption { get => StructureSynchronization.AddWithEncryption; set => StructureSynchronization.AddWithEncryption = value; }

        public bool AlwaysCreate2005Objects { get; set; }

        /// <summary>
        /// Always returns null and discards assignments; the XML form of the options is exchanged
        /// through AsXmlString instead.
        /// </summary>
        public XmlDocument AsXml { get => null; set { } }

        /// <summary>
        /// Backed by the static author field, so a name set on one instance appears on every other
        /// instance, DefaultOptions included.
        /// </summary>
        public string Author { get => author; set => author = value; }

        public bool CheckForExistence { get => StructureSynchronization.CheckForExistence; set => StructureSynchronization.CheckForExistence = value; }

        public bool DontDropPermissions { get; set; }

        public bool DontFreeBeforeReload { get; set; }

        /// <summary>
        ///   Not relevant from 0.9.8.51 - used in Reload and Free
        /// </summary>
        public bool DontScriptTriggersAndProcedures { get; set; }

        /// <summary>
        ///   Ignores all ANSI options
        /// </summary>
        public bool IgnoreANSIOptions
        {
            get => StructureComparisonIgnoredOthers.IgnoreANSIOptions;
            set => StructureComparisonIgnoredOthers.IgnoreANSIOptions = value;
        }

        public bool IgnoreAnsiPadding
        {
            get => StructureComparisonIgnoredTables.IgnoreAnsiPadding;
            set => StructureComparisonIgnoredTables.IgnoreAnsiPadding = value;
        }

        public bool IgnoreAuthorization
        {
            get => StructureComparisonIgnoredOthers.IgnoreAuthorization;
            set => StructureComparisonIgnoredOthers.IgnoreAuthorization = value;
        }

        public bool IgnoreBoundDefaults
        {
            get => StructureComparisonIgnoredTables.IgnoreBoundDefaults;
            set => StructureComparisonIgnoredTables.IgnoreBoundDefaults = value;
        }

        public bool IgnoreBoundRules
        {
            get => StructureComparisonIgnoredTables.IgnoreBoundRules;
            set => StructureComparisonIgnoredTables.IgnoreBoundRules = value;
        }

        public bool IgnoreCase
        {
            get => StructureComparisonIgnoredOthers.IgnoreCase;
            set => StructureComparisonIgnoredOthers.IgnoreCase = value;
        }

        public bool IgnoreCaseInNames
        {
            get => StructureComparisonIgnoredOthers.IgnoreCaseInNames;
            set => StructureComparisonIgnoredOthers.IgnoreCaseInNames = value;
        }

        public bool IgnoreChangeTracking
        {
            get => StructureComparisonIgnoredTables.IgnoreChangeTracking;
            set => StructureComparisonIgnoredTables.IgnoreChangeTracking = value;
        }

        public bool IgnoreChecks
        {
            get => StructureComparisonIgnoredTables.IgnoreChecks;
            set => StructureComparisonIgnoredTables.IgnoreChecks = value;
        }

        public bool IgnoreCollations
        {
            get => StructureComparisonIgnoredTables.IgnoreCollations;
            set => StructureComparisonIgnoredTables.IgnoreCollations = value;
        }

        public bool IgnoreColumnOrders
        {
            get => StructureComparisonIgnoredTables.IgnoreColumnOrders;
            set => StructureComparisonIgnoredTables.IgnoreColumnOrders = value;
        }

        public bool IgnoreComments
        {
            get => StructureComparisonIgnoredOthers.IgnoreComments;
            set => StructureComparisonIgnoredOthers.IgnoreComments = value;
        }

        public bool IgnoreConstraintNames
        {
            get => StructureComparisonIgnoredTables.IgnoreConstraintNames;
            set => StructureComparisonIgnoredTables.IgnoreConstraintNames = value;
        }

        public bool IgnoreDataCompression
        {
            get => StructureComparisonIgnoredTables.IgnoreDataCompression;
            set => StructureComparisonIgnoredTables.IgnoreDataCompression = value;
        }

        public bool IgnoreDefaults
        {
            get => StructureComparisonIgnoredTables.IgnoreDefaults;
            set => StructureComparisonIgnoredTables.IgnoreDefaults = value;
        }

        public bool IgnoreDmlTriggersOrder
        {
            get => StructureComparisonIgnoredOthers.IgnoreDmlTriggersOrder;
            set => StructureComparisonIgnoredOthers.IgnoreDmlTriggersOrder = value;
        }

        public bool IgnoreEnabledState { get; set; }

        public bool IgnoreExtendedProperties
        {
            get => StructureComparisonIgnoredOthers.IgnoreExtendedProperties;
            set => StructureComparisonIgnoredOthers.IgnoreExtendedProperties = value;
        }

        /// <summary>
        ///   Compares and scripts table filegroups
        /// </summary>
        public bool IgnoreFileGroups
        {
            get => StructureComparisonIgnoredTables.IgnoreFileGroups;
            set => StructureComparisonIgnoredTables.IgnoreFileGroups = value;
        }

        public bool IgnoreFillfactor
        {
            get => StructureComparisonIgnoredTables.IgnoreFillfactor;
            set => StructureComparisonIgnoredTables.IgnoreFillfactor = value;
        }

        /// <summary>
        ///   Shortcut for IgnoreForeignKeys and IgnoreForeignKeysActions that
        ///   prevents comparing and scripting foreign keys and actions.
        /// </summary>
        public bool IgnoreForeignKeys
        {
            get => StructureComparisonIgnoredTables.IgnoreForeignKeys;
            set => StructureComparisonIgnoredTables.IgnoreForeignKeys = value;
        }

        public bool IgnoreForeignKeysActions
        {
            get => StructureComparisonIgnoredTables.IgnoreForeignKeysActions;
            set => StructureComparisonIgnoredTables.IgnoreForeignKeysActions = value;
        }

        public bool IgnoreFullTextIndexes
        {
            get => StructureComparisonIgnoredTables.IgnoreFullTextIndexes;
            set => StructureComparisonIgnoredTables.IgnoreFullTextIndexes = value;
        }

        public bool IgnoreIdentity
        {
            get => StructureComparisonIgnoredTables.IgnoreIdentity;
            set => StructureComparisonIgnoredTables.IgnoreIdentity = value;
        }

        public bool IgnoreIdentitySeedAndIncrement
        {
            get => StructureComparisonIgnoredTables.IgnoreIdentitySeedAndIncrement;
            set => StructureComparisonIgnoredTables.IgnoreIdentitySeedAndIncrement = value;
        }

        /// <summary>
        ///   Shortcut for IgnoreIndexesCase, IgnoreIndexesFillfactor, IgnoreIndexesOptions, 
        ///   IgnoreIndexesSettings IgnoreIndexesName and IgnoreIndexesUseDup options that
        ///   prevents comparing and scripting any of the said index options.
        /// </summary>
        public bool IgnoreIndexes
        {
            get => StructureComparisonIgnoredTables.IgnoreIndexes;
            set => StructureComparisonIgnoredTables.IgnoreIndexes = value;
        }

        /// <summary>
        ///   IgnoreIndexesName disables comparison anf scripting of differences
        ///   in names of indexes and constraints.
        /// </summary>
        public bool IgnoreIndexesName
        {
            get => StructureComparisonIgnoredTables.IgnoreIndexesName;
            set => StructureComparisonIgnoredTables.IgnoreIndexesName = value;
        }

        /// <summary>
        /// Indexes filters
        /// </summary>
        public bool IgnoreIndexFilter { get; set; }

        public bool IgnoreIndexLock
        {
            get => StructureComparisonIgnoredTables.IgnoreIndexLock;
            set => StructureComparisonIgnoredTables.IgnoreIndexLock = value;
        }

        public bool IgnoreIndexSortOrder
        {
            get => StructureComparisonIgnoredTables.IgnoreIndexSortOrder;
            set => StructureComparisonIgnoredTables.IgnoreIndexSortOrder = value;
        }

        /// <summary>
        /// Indexes filters
        /// </summary>
        public bool IgnoreIndexSpatial { get; set; }

        /// <summary>
        ///   Controls behavior of Load method and OnLoadError event. If TRUE load will stay silent
        ///   and never trigger events.
        /// </summary>
        public bool IgnoreLoadingErrors { get; set; }

        public bool IgnoreLockEscalation
        {
            get => StructureComparisonIgnoredTables.IgnoreLockEscalation;
            set => StructureComparisonIgnoredTables.IgnoreLockEscalation = value;
        }

        public bool IgnoreNotForReplication
        {
            get => StructureComparisonIgnoredTables.IgnoreNotForReplication;
            set => StructureComparisonIgnoredTables.IgnoreNotForReplication = value;
        }

        public bool IgnoreOptions
        {
            get => CommonGeneral.IgnoreOptions;
            set => CommonGeneral.IgnoreOptions = value;
        }

        public bool IgnorePermissions
        {
            get => StructureComparisonIgnoredOthers.IgnorePermissions;
            set => StructureComparisonIgnoredOthers.IgnorePermissions = value;
        }

        /// <summary>
        ///   Compares and scripts table primary keys
        /// </summary>
        public bool IgnorePrimaryKeys
        {
            get => StructureComparisonIgnoredTables.IgnorePrimaryKeys;
            set => StructureComparisonIgnoredTables.IgnorePrimaryKeys = value;
        }

        public bool IgnoreReplicationTriggers
        {
            get => StructureComparisonIgnoredOthers.IgnoreReplicationTriggers;
            set => StructureComparisonIgnoredOthers.IgnoreReplicationTriggers = value;
        }

        public bool IgnoreSecondaryAttributes
        {
            get => StructureComparisonIgnoredTables.IgnoreSecondaryAttributes;
            set => StructureComparisonIgnoredTables.IgnoreSecondaryAttributes = value;
        }

        public bool IgnoreSpace
        {
            get => StructureComparisonIgnoredOthers.IgnoreSpace;
            set => StructureComparisonIgnoredOthers.IgnoreSpace = value;
        }

        public bool IgnoreStatistics
        {
            get => StructureComparisonIgnoredTables.IgnoreStatistics;
            set => StructureComparisonIgnoredTables.IgnoreStatistics = value;
        }

        public bool IgnoreUniques
        {
            get => StructureComparisonIgnoredTables.IgnoreUniques;
            set => StructureComparisonIgnoredTables.IgnoreUniques = value;
        }

        public bool IgnoreUserDefinedDataTypes
        {
            get => StructureComparisonIgnoredTables.IgnoreUserDefinedDataTypes;
            set => StructureComparisonIgnoredTables.IgnoreUserDefinedDataTypes = value;
        }

        /// <summary>
        ///   CommentEncrypted - if set, objects that have WITH ENCRYPTION in a
        ///   their definition or not the same in destination &amp; source databases are different
        ///   regardless of the actual definition - commenting - if set comments encrypted objects definitions,
        ///   when off add comment line: 'The definition of # proc1 is encrypted'.
        /// </summary>
        public bool IgnoreWithEncryption
        {
            get => StructureComparisonIgnoredOthers.IgnoreWithEncryption;
            set => StructureComparisonIgnoredOthers.IgnoreWithEncryption = value;
        }

        public bool IgnoreWithNoCheck
        {
            get => StructureComparisonIgnoredTables.IgnoreWithNoCheck;
            set => StructureComparisonIgnoredTables.IgnoreWithNoCheck = value;
        }

        public bool IgnoreXmlSchemaCollection { get; set; }

        public bool IncludeError { get => CommonGeneral.IncludeError; set => CommonGeneral.IncludeError = value; }

        /// <summary>
        /// Always reads false and drops assignments, so callers cannot turn it on through this
        /// class.
        /// </summary>
        public bool IncludeTriggers { get => false; set { } }

        /// <summary>
        /// Always reads true and drops assignments.
        /// </summary>
        public bool IncludeXmlIndexes { get => true; set { } }

        /// <summary>
        /// The explicit casts convert between the SelsaRen.Common.Scripting.IncludingOwners type
        /// named by the interface and the type held by StructureSynchronizationOwners. For enum
        /// types such a cast keeps the underlying numeric value, not the member name.
        /// </summary>
        public SelsaRen.Common.Scripting.IncludingOwners IncludingOwnersType
        {
            get => (SelsaRen.Common.Scripting.IncludingOwners)StructureSynchronizationOwners.OwnersIncludingType;
            set => StructureSynchronizationOwners.OwnersIncludingType = (IncludingOwners)value;
        }

        /// <summary>
        /// Backed by the static legal field, shared by every instance; it holds the
        /// INSERT_LEGAL_TAG text until assigned.
        /// </summary>
        public string Legal { get => legal; set => legal = value; }

        public bool LightLoadingWithoutScript { get; set; }

        /// <summary>
        /// Exposes the single DiffLoadOption built in the constructor; the field is readonly, so
        /// callers change the flags through its indexer and cannot replace the object.
        /// </summary>
        public LoadOption Load => load;

        /// <summary>
        /// Constant false; assignments are discarded even though Alert is registered with Load.
        /// </summary>
        public bool LoadAlerts { get => false; set { } }

        /// <summary>
        /// Reads and writes the AppRole entry of Load, the same entry that LoadObjects and
        /// GetToolbarLoadValue return for SqlObjClass.AppRole.
        /// </summary>
        public bool LoadAppRoles { get => Load[SqlObjClass.AppRole]; set => Load[SqlObjClass.AppRole] = value; }

        public bool LoadBackupDevicies { get => false; set { } }

        public bool LoadDataTypes { get => Load[SqlObjClass.DataType]; set => Load[SqlObjClass.DataType] = value; }

        public bool LoadDefaults { get => Load[SqlObjClass.Default]; set => Load[SqlObjClass.Default] = value; }

        public bool LoadFunctions { get => Load[SqlObjClass.Function]; set => Load[SqlObjClass.Function] = value; }

        public bool LoadJobHistories { get => false; set { } }

        public bool LoadJobs { get => false; set { } }

        public bool LoadLinkedServers { get => false; set { } }

        public bool LoadLogins { get => false; set { } }

        public bool LoadOperators { get => false; set { } }

        public bool LoadProcedures { get => Load[SqlObjClass.Procedure]; set => Load[SqlObjClass.Procedure] = value; }

        public bool LoadRoles { get => Load[SqlObjClass.Role]; set => Load[SqlObjClass.Role] = value; }

        public bool LoadRules { get => Load[SqlObjClass.Rule]; set => Load[SqlObjClass.Rule] = value; }

        public bool LoadSearchPropertyList { get => Load[SqlObjClass.SearchPropertyList]; set => Load[SqlObjClass.SearchPropertyList] = value; }

        public bool LoadSequences { get => Load[SqlObjClass.Sequence]; set => Load[SqlObjClass.Sequence] = value; }

        public bool LoadServerRoles { get => false; set { } }

        /// <summary>
        /// An inverted view of IgnoreSystemObjects, so both names share one stored value. Setting
        /// LoadSystemObjects to true stores IgnoreSystemObjects as false in
        /// StructureComparisonIgnoredOthers.
        /// </summary>
        public bool LoadSystemObjects { get => !IgnoreSystemObjects; set => IgnoreSystemObjects = !value; }

        public bool LoadTables { get => Load[SqlObjClass.Table]; set => Load[SqlObjClass.Table] = value; }

        public bool LoadTriggers { get => Load[SqlObjClass.Trigger]; set => Load[SqlObjClass.Trigger] = value; }

        public bool LoadUsers { get => Load[SqlObjClass.User]; set => Load[SqlObjClass.User] = value; }

        public bool LoadViews { get => Load[SqlObjClass.View]; set => Load[SqlObjClass.View] = value; }

        public bool ManageOwners { get => StructureSynchronizationOwners.ManageOwners; set => StructureSynchronizationOwners.ManageOwners = value; }

        public bool ScriptSystemObjectsForParser { get; set; }

        /// <summary>
        /// Applies the same Sync override as SuppressMessagesForEqual: it reads true in Sync mode,
        /// and otherwise reads the stored option by name.
        /// </summary>
        public bool SuppressComments
        {
            get
            {
                if (ScriptType == ObjectScriptType.Sync)
                    return true;

                return GetOptionAsBoolean("SuppressComments");
            }
            set => GetOption("SuppressComments").AsBoolean = value;
        }

        public bool SuppressPrintStatements
        {
            get
            {
                if (ScriptType == ObjectScriptType.Sync)
                    return true;

                return GetOptionAsBoolean("SuppressPrintStatements");
            }
            set => GetOption("SuppressPrintStatements").AsBoolean = value;
        }

        public bool SuppressScriptHeader
        {
            get
            {
                if (ScriptType == ObjectScriptType.Sync)
                    return true;

                return GetOptionAsBoolean("SuppressScriptHeader");
            }
            set => GetOption("SuppressScriptHeader").AsBoolean = value;
        }

        /// <summary>
        /// Not enabled in UI, not used
        /// </summary>
        public bool UseBlankDelimiter { get; set; }

        /// <summary>
        /// The getter is derived from ScriptBackupCode rather than a stored flag, so reading it
        /// reflects the current Backup and ScriptUseForDatabase settings.
        /// </summary>
        public bool UseComplexErrorHandlingBlock { get => ScriptBackupCode; set => useComplexErrorHandlingBlock = value; }

        public bool UseMappedOwners { get; set; }

        public bool UseMultilineOwnerCommentForParser { get; set; }

        public bool UseMultiLineTransactionStatement { get; set; }

        #endregion Properties IScriptingOptions

        #region Methods

        /// <summary>
        /// Returns the product's default directory, creating it if missing. Any exception, such as
        /// a permission error or a null path making CreateDirectory throw, falls back to the
        /// process's current directory, so no exception leaves this method.
        /// </summary>
        public static string GetDefaultWorkingDirectory()
        {
            try
            {
                string path = ProductInfo.Instance.DefaultDirectory;
                // Directory.Exists returns false rather than throwing for null or invalid paths,
                // so such a value reaches CreateDirectory, whose exception is caught below.
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                return path;
            }
            catch (Exception)
            {
                return System.Environment.CurrentDirectory;
            }
        }

        /// <summary>
        /// Scripting folder in My Documents
        /// </summary>
        /// <returns></returns>
        public static string GetExportDirectory()
        {
            // Builds an Export subfolder under the working directory. Because
            // GetDefaultWorkingDirectory falls back to the current directory, a failing product
            // folder places Export there instead. If creating Export fails, the error is logged
            // and string.Empty is returned, so callers must check for an empty result before
            // combining paths.
            try
            {
                string path = GetDefaultWorkingDirectory();
                path = System.IO.Path.Combine(path, "Export");
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                return path;
            }
            catch (Exception ex)
            {
                AppLog.Info("Error creating Export folder in MyDocuments:\r\n"
                            + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Looks the name up across AllOptions through GetOption. An unknown name throws
        /// DiffApplicationException rather than returning false; the integer and string variants
        /// below behave the same way.
        /// </summary>
        public bool GetOptionAsBoolean(string optionName)
        {
            return GetOption(optionName).AsBoolean;
        }

        public int GetOptionAsInteger(string optionName)
        {
            return GetOption(optionName).AsInteger;
        }

        public string GetOptionAsString(string optionName)
        {
            return GetOption(optionName).AsString;
        }

        /// <summary>
        /// Returns exactly the same Load entry as LoadObjects, so the two methods always agree for
        /// any class.
        /// </summary>
        public bool GetToolbarLoadValue(SqlObjClass ObjClass)
        {
            return Load[ObjClass];
        }

        public bool LoadObjects(SqlObjClass ObjClass)
        {
            return Load[ObjClass];
        }
            
        /// <summary>
        /// Checks if an option exists
        /// </summary>
        /// <param name="optionName">the name of the option to check</param>
        /// <returns>TRUE if the option exists, FALSE otherwise</returns>
        public bool OptionExists(string optionName)
        {
            // Scans all 16 groups, the non-serialized ones included. It can therefore return true
            // for names that OptionsToXml never writes.
            foreach(OptionGroup group in AllOptions)
                if(group.OptionExists(optionName))
                    return true;
            return false;
        }

        /// <summary>
        /// Each serialized group receives the same full string through its AsXml setter, in
        /// SerializedOptions order. Groups outside that list, the auto-properties and the static
        /// fields keep their current values.
        /// </summary>
        public void OptionsFromXml(string xmlOptions)
        {
            foreach (OptionGroup group in SerializedOptions)
                group.AsXml = xmlOptions;
        }

        /// <summary>
        ///     Dumps current state of options as XML string for 
        ///     insertion into other options XML strings.
        /// </summary>
        public string OptionsToXml()
        {
            // The result is "<Options>" and a line break, then each group's AsXml fragment
            // concatenated without separators, then "</Options>" and a line break.
            StringBuilder sb = new StringBuilder();
            sb.Append("<Options>\r\n");
            foreach (OptionGroup group in SerializedOptions)
                sb.Append(group.AsXml);
            sb.Append("</Options>\r\n");
            return sb.ToString();
        }

        public void SaveToJsonProperty()
        {
            // LoadXml throws XmlException if the assembled text is not well-formed XML. Because
            // the assignment comes after it, m_jsonProperty then keeps its previous value.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(OptionsToXml());
            // InnerXml re-serializes the parsed document. With the default PreserveWhitespace of
            // false, insignificant whitespace such as the line breaks added by OptionsToXml is not
            // kept.
            m_jsonProperty = doc.InnerXml;
        }

        public void SetDefaults()
        {
            // Resets every group in AllOptions, CoreState and StructureLoadingObjects included.
            // Auto-properties such as ScriptType and the static author, legal and header fields
            // are left as they are.
            foreach (OptionGroup group in AllOptions)
                group.SetDefaults();
        }

        /// <summary>
        /// All three SetOption overloads resolve the name through GetOption, so each throws for an
        /// unknown name. This overload assigns AsString and leaves any conversion of the text to
        /// the Option itself.
        /// </summary>
        public void SetOption(string optionName, string optval)
        {
            GetOption(optionName).AsString = optval;
        }

        public void SetOption(string optionName, bool optval)
        {
            GetOption(optionName).AsBoolean = optval;
        }

        public void SetOption(string optionName, int optval)
        {
            GetOption(optionName).AsInteger = optval;
        }

        /// <summary>
        /// Returns the first match in AllOptions order. A group's GetOption is called only after
        /// that group reports the name through OptionExists. If no group has it, the exception
        /// message is built from a resource format string with the name filled in.
        /// </summary>
        private Option GetOption(string optionName)
        {
            foreach(OptionGroup group in AllOptions)
                if(group.OptionExists(optionName))
                    return group.GetOption(optionName);
            throw new DiffApplicationException(string.Format(Diff.Properties.strings.OptionDoesNotExist, optionName));
        }

        #endregion Methods

        #region Public fields

        /// <summary>
        /// A const, so its text is compiled into every caller that uses it; it also supplies the
        /// starting value of the static legal field.
        /// </summary>
        public const string INSERT_LEGAL_TAG = "[Insert legal tag]";

        /// <summary>
        /// A process-wide instance created during static initialization; its setter allows
        /// replacing it. Since author, legal and the header flags are static, changes made through
        /// any instance also show through this one.
        /// </summary>
        public static Options DefaultOptions { get; set; } = new Options();

        /// <summary>
        /// Assigned once in the constructor over StructureLoadingObjects and exposed through Load.
        /// </summary>
        private readonly DiffLoadOption load;

        private bool useComplexErrorHandlingBlock;

        /// <summary>
        /// These group references are never replaced after construction. The entries in AllOptions,
        /// SerializedOptions and the load wrapper therefore keep pointing at the objects the
        /// forwarding properties use, and values change only by mutating the groups.
        /// </summary>
        public readonly OptionsCommonGeneral CommonGeneral = new OptionsCommonGeneral();
        public readonly OptionsCommonOutputScript CommonOutputScript = new OptionsCommonOutputScript();
        public readonly OptionsCoreState CoreState = new OptionsCoreState();
        /// <summary>
        /// An untyped ArrayList whose foreach loops cast each entry to OptionGroup, so an entry of
        /// another type would throw InvalidCastException when scanned.
        /// </summary>
        private readonly ArrayList AllOptions = new ArrayList();
        public readonly PackageOptions Package = new PackageOptions();
        /// <summary>
        /// The pre- and post-processing scripts are two instances of one type told apart by the
        /// name passed to the constructor.
        /// </summary>
        public readonly ProcessingScript PostProcessingScript = new ProcessingScript("PostProcessingScript");
        public readonly ProcessingScript PreProcessingScript = new ProcessingScript("PreProcessingScript");
        public readonly PreSyncOptions PreSynchronizationOptions = new PreSyncOptions();
        public readonly ScriptHeader ScriptHeader = new ScriptHeader();
        /// <summary>
        /// Protected, so derived classes can add their own groups to the XML round trip written by
        /// OptionsToXml and read by OptionsFromXml.
        /// </summary>
        protected readonly ArrayList SerializedOptions = new ArrayList();
        public readonly OptionsStructureComparisonIgnoredOthers StructureComparisonIgnoredOthers = new OptionsStructureComparisonIgnoredOthers();
        public readonly OptionsStructureComparisonIgnoredTables StructureComparisonIgnoredTables = new OptionsStructureComparisonIgnoredTables();
        public readonly OptionsStructureComparisonOwners StructureComparisonOwners = new OptionsStructureComparisonOwners();
        public readonly OptionsStructureLoadingObjects StructureLoadingObjects = new OptionsStructureLoadingObjects();
        public readonly OptionsStructureRenaming StructureRenaming = new OptionsStructureRenaming();
        public readonly OptionsStructureSynchronization StructureSynchronization = new OptionsStructureSynchronization();
        public readonly OptionsStructureSynchronizationBackup StructureSynchronizationBackup = new OptionsStructureSynchronizationBackup();
        public readonly OptionsStructureSynchronizationOwners StructureSynchronizationOwners = new OptionsStructureSynchronizationOwners();
        /// <summary>
        /// Starts empty, so the JSON property serializes as an empty string until
        /// SaveToJsonProperty runs. On load, the setter's empty check makes that value a no-op.
        /// </summary>
        private string m_jsonProperty = string.Empty;

        #endregion Public fields
    }
}
