using System;
using SelsaRen.Common;
using System.Text;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Controls which objects will be scripted along with the requested objects
    /// </summary>
    /// <summary>
    /// Scripting options class
    /// </summary>
    [Serializable]
    public partial class ScriptingOptions : IScriptingOptions
    {
        /// <summary>
        /// Private members
        /// </summary>
        private bool m_addOwnerCommentForParser; // This option will add owner comment inside the object, so when parser parses this script
                                                // those owners will be used instead of dbo
        private bool m_enforceScriptingIgnoredSubobjects;
        private bool m_ignoreEnabledState;
        private bool m_ignoreNotForReplication;
        private bool m_useBlankDelimiter;// Added 01.03.2005 - default GO won't be scripted if this is set to true
                                        // works only if IgnoreIndexOrder, IgnoreCollation and IgnoreDefaults
                                        // This property was added as a part of the move-to-different-collation stuff
        private bool m_useMappedOwners;
        LoadOption m_load = new LoadOption();
        private bool m_includeTriggers;
        private bool m_includeXmlIndexes = true;                // XML INDEXES INTERNAL ONLY: Added to support separate deployment
        private bool m_includeError;
        private bool m_useComplexErrorHandlingBlock;
        string m_author = string.Empty;
        string m_legal = string.Empty;
        bool m_suppressScriptHeader = true;
        bool m_suppressComments = true;
        bool m_suppressPrintStatements = true;
        bool m_ignorePermissions;
        private bool m_ignoreAnsiOptions;
        private bool m_ignoreAnsiPadding;
        private bool m_ignoreCaseInNames;
        private bool m_ignoreExtendedProperties;
        private bool m_ignoreComments;
        private bool m_ignoreSpace;
        private bool m_ignoreCase;
        private bool m_ignoreBoundDefaults;
        private bool m_ignoreBoundRules;
        private bool m_ignoreCollations;
        private bool m_ignoreColumnOrders;
        private bool m_ignoreChecks;
        private bool m_ignoreDefaults;
        private bool m_ignoreConstraintNames;
        private bool m_ignoreFileGroups;
        private bool m_ignoreForeignKeys;
        private bool m_ignoreFullTextIndexes;                   // FULL TEXT INDEXES INTERNAL ONLY. Added to support separate deployment
        private bool m_ignoreIndexesName;
        private bool m_ignoreIndexes;
        private bool m_ignorePrimaryKeys;
        private bool m_ignoreSecondaryAttributes;
        private bool m_ignoreStatistics;
        private bool m_ignoreUniques;
        private bool m_ignoreUserDefinedDataTypes;
        private bool m_ignoreXmlSchemaCollection;
        private bool m_ignoreLoadingErrors;
        private bool m_ignoreLockEscalation;                    // 2008(SP1+)
        private bool m_ignoreDataCompression;                   // 2008
        private bool m_ignoreWithEncryption;                    // 2008
        private IncludingOwners m_includingOwnersType;
        bool m_manageOwners;
        bool m_dontFreeBeforeReload;
        bool m_alwaysLoadUsersAndSchemas;
        bool m_lightLoadingWithoutScript;
        bool m_dontScriptFulltextIndexesInsideTable;
        ScriptCompatibilityLevel m_requiredScriptCompatibility; // This is where user sets what SQL version is it using
        private bool m_ignoreIndexLock;
        private bool m_ignoreIndexFilter;
        private bool m_ignoreIndexSpatial;
        private bool m_useMultiLineTransactionStatement;        // Sets transaction statements to go one by line
        private bool m_useMultilineOwnerCommentForParser;       // Set owner comment to be multiline
        private bool m_alwaysCreate2005Objects;                 // By default SQL 2005 objects are not scripted when script mode is Auto
                                                                // Setting this attribute to true scripts can be forced to create objects. Does nothing for 2000.
        private bool m_scriptAssemblyFiles;                     // By default assemblies are scripted using their unique filename.
                                                                // Setting this options to true will result with table having blob data
                                                                // Use DMO way to use file as binary stream into script.
                                                                // Added 30.05.2005
        private bool m_enforceSyncingSubobjectsNames;           // When script is in sync mode, script CAN add or remove indexes with different names
                                                                // than on target server. This is because when eg. index is added, user-defined index script name will not be added
                                                                // and scripting engine will use it's own. This means, in sync mode, if, for instance, index is updated or is not 
                                                                // in target, it will have different name. This option will overcome this by comparing index names / factors like this:
                                                                // 1. Compare By Name
                                                                // 2. If found but there are differences in properties, drop and add index including custom name
                                                                // 3. If not, compare columns
                                                                // 4. If found, same logic as #2
                                                                // 4. If not, add as it is
                                                                // This does not apply to Constraint names, because they are not affected by custom name.
        private bool m_checkForExistence;                       // Check for existence before drop
        private bool m_dontDropPermissions;                     // Allows eg. modifying table without removing all of the permissions on it
        private bool m_dontScriptTriggersAndProcedures;         // This allows script object changes without any triggers and procedures that use them
        private bool m_ignoreOptions;                           // SQL Db option script option
        private bool m_loadSystemObjects;                       // All system objects would be loaded
        private bool m_ignoreFillfactor;// Used in SQLDataExtract executable
        private bool m_ignoreIndexOrder;
        private bool m_ignoreWithNoCheck;
        private bool m_ignoreForeignKeysActions;
        private bool m_ignoreIdentitySeedAndIncrement;
        private bool m_ignoreIdentity;
        private bool m_ignoreReplicationTriggers;
        private bool m_ignoreDmlTriggersOrder;
        private bool m_addWithEncryption;
        private bool m_dontDropReferencesForTables; // When set to true, prevents from dropping tables if there are objects referencing it. Useful when you work with specific set of objects but do not want to script errors in tables.
        private bool m_scriptSystemObjectsForParser;              // With this option system object (xp_ and sp_) will be scripted regardless of the UseOwnerComments option value
        private bool m_ignoreAuthorization;
        private bool m_ignoreChangeTracking;

        /// <summary>
        /// CLR objects are loaded unless this is turned off, independently of the Assembly entry in
        /// Load.
        /// </summary>
        private bool m_loadClrObjects = true;
        private ObjectScriptType m_scriptType = ObjectScriptType.Sync;
        private bool m_is2000Compatible = true;
        /// <summary>
        /// The default is UTF-16 little-endian, the encoding that System.Text.Encoding.Unicode
        /// returns.
        /// </summary>
        private System.Text.Encoding m_encoding = System.Text.Encoding.Unicode;
        /// <summary>
        /// This starts at the lowest level, which matches m_is2000Compatible starting as true.
        /// </summary>
        private ScriptCompatibilityLevel m_scriptCompatibility = ScriptCompatibilityLevel.Sql2000;
        private bool m_useFnListExtendedProperty = true;

        /// <summary>
        /// Initializes the class
        /// </summary>
        public ScriptingOptions()
        {
            // Every object class the Load* properties read is registered here, because the
            // LoadOption indexer getter throws for a class that was never added. Database object
            // classes start switched on; certificates, keys and all server-level classes start
            // switched off.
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
            Load.Add(SqlObjClass.Schema);
            Load.Add(SqlObjClass.Assembly);
            Load.Add(SqlObjClass.PartitionScheme);
            Load.Add(SqlObjClass.XmlSchemaCollection);
            Load.Add(SqlObjClass.Synonym);
            Load.Add(SqlObjClass.FulltextCatalog);
            Load.Add(SqlObjClass.PartitionFunction);
            Load.Add(SqlObjClass.DDLTrigger);
            Load.Add(SqlObjClass.MessageType);
            Load.Add(SqlObjClass.Contract);
            Load.Add(SqlObjClass.Credential);
            Load.Add(SqlObjClass.Queue);
            Load.Add(SqlObjClass.Route);
            Load.Add(SqlObjClass.Service);
            Load.Add(SqlObjClass.EventNotification);
            Load.Add(SqlObjClass.RemoteServiceBinding);
            Load.Add(SqlObjClass.FulltextStopList);
            Load.Add(SqlObjClass.Certificate, false);
            Load.Add(SqlObjClass.SymmetricKey, false);
            Load.Add(SqlObjClass.AsymmetricKey, false);
            Load.Add(SqlObjClass.Sequence, true);
            Load.Add(SqlObjClass.SearchPropertyList, true);
            Load.Add(SqlObjClass.ExternalDataSource, true);
            Load.Add(SqlObjClass.ExternalFileFormat, true);
            Load.Add(SqlObjClass.SecurityPolicy, true);
            Load.Add(SqlObjClass.ExternalResourcePool, true);
            Load.Add(SqlObjClass.DatabaseScopedCredential, true);

            Load.Add(SqlObjClass.Alert, false);
            Load.Add(SqlObjClass.BackupDevice, false);
            Load.Add(SqlObjClass.Job, false);
            Load.Add(SqlObjClass.JobHistory, false);
            Load.Add(SqlObjClass.LinkedServer, false);
            Load.Add(SqlObjClass.Login, false);
            Load.Add(SqlObjClass.ServerRole, false);
            Load.Add(SqlObjClass.Operator, false);
        }


        /// <summary>
        /// Controls whether light loading mode will load DB objects without scripting
        /// </summary>
        public bool LightLoadingWithoutScript
        {
            get
            {
                return m_lightLoadingWithoutScript;
            }
            set
            {
                m_lightLoadingWithoutScript = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to include triggers
        /// </summary>
        public bool IncludeTriggers
        {
            get
            {
                return m_includeTriggers;
            }
            set
            {
                m_includeTriggers = value;
            }
        }
        // XML INDEXES INTERNAL ONLY: Added to support separate deployment
        /// <summary>
        /// Added to support separate deployment.
        /// </summary>        
        public bool IncludeXmlIndexes
        {
            get
            {
                return m_includeXmlIndexes;
            }
            set
            {
                m_includeXmlIndexes = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to include error message with the cutom error message
        /// and number
        /// </summary>
        public bool IncludeError
        {
            get
            {
                return m_includeError;
            }
            set
            {
                m_includeError = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to use complex error handling block or not
        /// </summary>
        public bool UseComplexErrorHandlingBlock
        {
            get
            {
                return m_useComplexErrorHandlingBlock;
            }
            set
            {
                m_useComplexErrorHandlingBlock = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating the author of the script
        /// </summary>
        public string Author
        {
            get
            {
                return m_author;
            }
            set
            {
                m_author = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating copyright information for the script
        /// </summary>
        public string Legal
        {
            get
            {
                return m_legal;
            }
            set
            {
                m_legal = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating wether to include header at the start of the script
        /// Header contains file name, author and creation date
        /// </summary>
        public bool SuppressScriptHeader
        {
            get
            {
                return m_suppressScriptHeader;
            }
            set
            {
                m_suppressScriptHeader = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to suppress comments from the script
        /// </summary>
        public bool SuppressComments
        {
            get
            {
                return m_suppressComments;
            }
            set
            {
                m_suppressComments = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to hide print statements that appear in error blocks
        /// </summary>
        public bool SuppressPrintStatements
        {
            get
            {
                return m_suppressPrintStatements;
            }
            set
            {
                m_suppressPrintStatements = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to script permission related scripts or to ignore them
        /// </summary>
        public bool IgnorePermissions
        {
            get
            {
                return m_ignorePermissions;
            }
            set
            {
                m_ignorePermissions = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to script ANSI options for 
        /// objects or to ignore them
        /// </summary>
        public bool IgnoreANSIOptions
        {
            get
            {
                return m_ignoreAnsiOptions;
            }
            set
            {
                m_ignoreAnsiOptions = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to script create query
        /// with ANSI options OFF or to ignore ANSI settings
        /// </summary>
        public bool IgnoreAnsiPadding
        {
            get
            {
                return m_ignoreAnsiPadding;
            }
            set
            {
                m_ignoreAnsiPadding = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to compare table columns 
        /// as case insensitive or not
        /// </summary>
        public bool IgnoreCaseInNames
        {
            get
            {
                return m_ignoreCaseInNames;
            }
            set
            {
                m_ignoreCaseInNames = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to handle extended properties during
        /// synchronization or to ignore them
        /// </summary>
        public bool IgnoreExtendedProperties
        {
            get
            {
                return m_ignoreExtendedProperties;
            }
            set
            {
                m_ignoreExtendedProperties = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to handle comments or to ignore them
        /// </summary>
        public bool IgnoreComments
        {
            get
            {
                return m_ignoreComments;
            }
            set
            {
                m_ignoreComments = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to exclude tabs (\t) in syncronization 
        /// script
        /// </summary>
        public bool IgnoreSpace
        {
            get
            {
                return m_ignoreSpace;
            }
            set
            {
                m_ignoreSpace = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to compare string values that contain 
        /// different letter cases as same values (eg. AreEqual) or as different
        /// NOTE: Used when script type is CompareOnly
        /// </summary>
        public bool IgnoreCase
        {
            get
            {
                return m_ignoreCase;
            }
            set
            {
                m_ignoreCase = value;
            }
        }
        /// <summary>
        /// Gets a value in the case of synchronization to ignore bound
        /// defaults, upon modified.
        /// </summary>
        public bool IgnoreBoundDefaults
        {
            get
            {
                return m_ignoreBoundDefaults;
            }
            set
            {
                m_ignoreBoundDefaults = value;
            }
        }
        /// <summary>
        /// Gets a value in the case of synchronization to bound rules,
        /// deleted when modified.
        /// </summary>
        public bool IgnoreBoundRules
        {
            get
            {
                return m_ignoreBoundRules;
            }
            set
            {
                m_ignoreBoundRules = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to ignore collation in script or to use it
        /// </summary>
        public bool IgnoreCollations
        {
            get
            {
                return m_ignoreCollations;
            }
            set
            {
                m_ignoreCollations = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to compare column orders during compare or sync
        /// </summary>
        public bool IgnoreColumnOrders
        {
            get
            {
                return m_ignoreColumnOrders;
            }
            set
            {
                m_ignoreColumnOrders = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization to 
        /// ignore the check constraint or to turn.
        /// </summary>
        public bool IgnoreChecks
        {
            get
            {
                return m_ignoreChecks;
            }
            set
            {
                m_ignoreChecks = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization to 
        /// ignore the default or not.
        /// </summary>
        public bool IgnoreDefaults
        {
            get
            {
                return m_ignoreDefaults;
            }
            set
            {
                m_ignoreDefaults = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization to 
        /// ignore the constraint name.
        /// </summary>
        public bool IgnoreConstraintNames
        {
            get
            {
                return m_ignoreConstraintNames;
            }
            set
            {
                m_ignoreConstraintNames = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to ignore file groups during sync or not
        /// </summary>
        public bool IgnoreFileGroups
        {
            get
            {
                return m_ignoreFileGroups;
            }
            set
            {
                m_ignoreFileGroups = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the foreign key or not.
        /// </summary>
        public bool IgnoreForeignKeys
        {
            get
            {
                return m_ignoreForeignKeys;
            }
            set
            {
                m_ignoreForeignKeys = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the full text indexes or not.
        /// </summary>
        public bool IgnoreFullTextIndexes
        {
            get
            {
                return m_ignoreFullTextIndexes;
            }
            set
            {
                m_ignoreFullTextIndexes = value;
            }
        }
        /// <summary>
        /// Gets a value in the case of synchronization to ignore the 
        /// index name that changed.
        /// </summary>
        public bool IgnoreIndexesName
        {
            get
            {
                return m_ignoreIndexesName;
            }
            set
            {
                m_ignoreIndexesName = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the indexes or not.
        /// </summary>
        public bool IgnoreIndexes
        {
            get
            {
                return m_ignoreIndexes;
            }
            set
            {
                m_ignoreIndexes = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the primary key or not.
        /// </summary>
        public bool IgnorePrimaryKeys
        {
            get
            {
                return m_ignorePrimaryKeys;
            }
            set
            {
                m_ignorePrimaryKeys = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to compare and include Secondary Attributes as row format and ignore key length or not.
        /// </summary>
        public bool IgnoreSecondaryAttributes
        {
            get
            {
                return m_ignoreSecondaryAttributes;
            }
            set
            {
                m_ignoreSecondaryAttributes = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the statistics or not.
        /// </summary>
        public bool IgnoreStatistics
        {
            get
            {
                return m_ignoreStatistics;
            }
            set
            {
                m_ignoreStatistics = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the uniques or not.
        /// </summary>
        public bool IgnoreUniques
        {
            get
            {
                return m_ignoreUniques;
            }
            set
            {
                m_ignoreUniques = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to ignore user defined data types, 
        /// upon the columns use and modify data types for columns or not.
        /// </summary>
        public bool IgnoreUserDefinedDataTypes
        {
            get
            {
                return m_ignoreUserDefinedDataTypes;
            }
            set
            {
                m_ignoreUserDefinedDataTypes = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether in the case of synchronization 
        /// to ignore the xml schema collection or not.
        /// </summary>
        public bool IgnoreXmlSchemaCollection
        {
            get
            {
                return m_ignoreXmlSchemaCollection;
            }
            set
            {
                m_ignoreXmlSchemaCollection = value;
            }
        }
        /// <summary>
        /// Specifies whether to ignore loading errors or not
        /// </summary>
        public bool IgnoreLoadingErrors
        {
            get
            {
                return m_ignoreLoadingErrors;
            }
            set
            {
                m_ignoreLoadingErrors = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to ignore lock escalation
        /// watch out for 2008 only attributes
        /// </summary>
        public bool IgnoreLockEscalation
        {
            get
            {
                return m_ignoreLockEscalation;
            }
            set
            {
                m_ignoreLockEscalation = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to ignore data compression
        /// watch out for 2008 only attributes
        /// </summary>
        public bool IgnoreDataCompression
        {
            get
            {
                return m_ignoreDataCompression;
            }
            set
            {
                m_ignoreDataCompression = value;
            }
        }
        /// <summary>
        /// Gets or sets the value indicating whether to ignore encryption
        /// watch out for 2008 only attributes
        /// </summary>
        public bool IgnoreWithEncryption
        {
            get
            {
                return m_ignoreWithEncryption;
            }
            set
            {
                m_ignoreWithEncryption = value;
            }
        }

        /// <summary>
        /// Gets or sets what owners will be with every script object
        /// </summary>
        public IncludingOwners IncludingOwnersType
        {
            get
            {
                return m_includingOwnersType;
            }
            set
            {
                m_includingOwnersType = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to manage (turns off) TSQL owners upon loading / scripting or to leave them
        /// </summary>
        public bool ManageOwners
        {
            get
            {
                return m_manageOwners;
            }
            set
            {
                m_manageOwners = value;
            }
        }
        /// <summary>
        /// Gets or sets whether object's enabled state should be maintained or ignored
        /// </summary>
        public bool IgnoreEnabledState
        {
            get
            {
                return m_ignoreEnabledState;
            }
            set
            {
                m_ignoreEnabledState = value;
            }
        }
        /// <summary>
        /// Gets or sets whether fulltext indexes will be scripted outside or inside table script
        /// Outside means it will be put as the last thing (after foreign keys) in script, so it can be added afterwards
        /// </summary>
        public bool DontScriptFulltextIndexesInsideTable
        {
            get
            {
                return m_dontScriptFulltextIndexesInsideTable;
            }
            set
            {
                m_dontScriptFulltextIndexesInsideTable = value;
            }
        }
        /// <summary>
        /// Sets what object types to grab
        /// </summary>
        public void LoadAllObjects(bool loadDatabaseObjects, bool loadServerObjects)
        {
            // Every registered class is overwritten, so earlier per-class settings are lost.
            // Database classes follow the first flag and server classes follow the second.
            Load.Add(SqlObjClass.User, loadDatabaseObjects);
            Load.Add(SqlObjClass.Role, loadDatabaseObjects);
            Load.Add(SqlObjClass.DataType, loadDatabaseObjects);
            Load.Add(SqlObjClass.Default, loadDatabaseObjects);
            Load.Add(SqlObjClass.Rule, loadDatabaseObjects);
            Load.Add(SqlObjClass.Function, loadDatabaseObjects);
            Load.Add(SqlObjClass.Procedure, loadDatabaseObjects);
            Load.Add(SqlObjClass.Trigger, loadDatabaseObjects);
            Load.Add(SqlObjClass.View, loadDatabaseObjects);
            Load.Add(SqlObjClass.Table, loadDatabaseObjects);
            Load.Add(SqlObjClass.AppRole, loadDatabaseObjects);
            Load.Add(SqlObjClass.Schema, loadDatabaseObjects);
            Load.Add(SqlObjClass.Assembly, loadDatabaseObjects);
            Load.Add(SqlObjClass.PartitionScheme, loadDatabaseObjects);
            Load.Add(SqlObjClass.XmlSchemaCollection, loadDatabaseObjects);
            Load.Add(SqlObjClass.Synonym, loadDatabaseObjects);
            Load.Add(SqlObjClass.FulltextCatalog, loadDatabaseObjects);
            Load.Add(SqlObjClass.PartitionFunction, loadDatabaseObjects);
            Load.Add(SqlObjClass.DDLTrigger, loadDatabaseObjects);
            Load.Add(SqlObjClass.MessageType, loadDatabaseObjects);
            Load.Add(SqlObjClass.Contract, loadDatabaseObjects);
            Load.Add(SqlObjClass.Credential, loadDatabaseObjects);
            Load.Add(SqlObjClass.Queue, loadDatabaseObjects);
            Load.Add(SqlObjClass.Route, loadDatabaseObjects);
            Load.Add(SqlObjClass.Service, loadDatabaseObjects);
            Load.Add(SqlObjClass.EventNotification, loadDatabaseObjects);
            Load.Add(SqlObjClass.RemoteServiceBinding, loadDatabaseObjects);
            Load.Add(SqlObjClass.FulltextStopList, loadDatabaseObjects);
            // Certificates and symmetric and asymmetric keys follow the server flag here, even
            // though they sit among the database classes.
            Load.Add(SqlObjClass.Certificate, loadServerObjects);
            Load.Add(SqlObjClass.SymmetricKey, loadServerObjects);
            Load.Add(SqlObjClass.AsymmetricKey, loadServerObjects);
            // Sequences and the classes below follow the database flag like the others in this
            // group.
            Load.Add(SqlObjClass.Sequence, loadDatabaseObjects);
            Load.Add(SqlObjClass.SearchPropertyList, loadDatabaseObjects);
            Load.Add(SqlObjClass.ExternalDataSource, loadDatabaseObjects);
            Load.Add(SqlObjClass.ExternalFileFormat, loadDatabaseObjects);
            Load.Add(SqlObjClass.SecurityPolicy, loadDatabaseObjects);
            Load.Add(SqlObjClass.ExternalResourcePool, loadDatabaseObjects);
            Load.Add(SqlObjClass.DatabaseScopedCredential, loadDatabaseObjects);

            Load.Add(SqlObjClass.Alert, loadServerObjects);
            Load.Add(SqlObjClass.BackupDevice, loadServerObjects);
            Load.Add(SqlObjClass.Job, loadServerObjects);
            Load.Add(SqlObjClass.JobHistory, loadServerObjects);
            Load.Add(SqlObjClass.LinkedServer, loadServerObjects);
            Load.Add(SqlObjClass.Login, loadServerObjects);
            Load.Add(SqlObjClass.ServerRole, loadServerObjects);
            Load.Add(SqlObjClass.Operator, loadServerObjects);
        }

        #region Database loading options

        /// <summary>
        /// Gets or sets whether AppRoles should be loaded
        /// </summary>
        public bool LoadAppRoles
        {
            // Reads and writes go straight to the shared Load collection; no separate field backs
            // these properties.
            get { return this.Load[SqlObjClass.AppRole]; }
            set { this.Load[SqlObjClass.AppRole] = value; }
        }
        /// <summary>
        /// Gets or sets whether DataTypes should be loaded
        /// </summary>
        public bool LoadDataTypes
        {
            get { return this.Load[SqlObjClass.DataType]; }
            set { this.Load[SqlObjClass.DataType] = value; }
        }
        /// <summary>
        /// Gets or sets whether Defaults should be loaded
        /// </summary>
        public bool LoadDefaults
        {
            get { return this.Load[SqlObjClass.Default]; }
            set { this.Load[SqlObjClass.Default] = value; }
        }
        /// <summary>
        /// Gets or sets whether ExtDataSources should be loaded
        /// </summary>
        public bool LoadExternalDataSources
        {
            get { return this.Load[SqlObjClass.ExternalDataSource]; }
            set { this.Load[SqlObjClass.ExternalDataSource] = value; }
        }
        /// <summary>
        /// Gets or sets whether Functions should be loaded
        /// </summary>
        public bool LoadFunctions
        {
            get { return this.Load[SqlObjClass.Function]; }
            set { this.Load[SqlObjClass.Function] = value; }
        }
        /// <summary>
        /// Gets or sets whether Procedures should be loaded
        /// </summary>
        public bool LoadProcedures
        {
            get { return this.Load[SqlObjClass.Procedure]; }
            set { this.Load[SqlObjClass.Procedure] = value; }
        }
        /// <summary>
        /// Gets or sets whether Roles should be loaded
        /// </summary>
        public bool LoadRoles
        {
            get { return this.Load[SqlObjClass.Role]; }
            set { this.Load[SqlObjClass.Role] = value; }
        }
        /// <summary>
        /// Gets or sets whether Rules should be loaded
        /// </summary>
        public bool LoadRules
        {
            get { return this.Load[SqlObjClass.Rule]; }
            set { this.Load[SqlObjClass.Rule] = value; }
        }
        /// <summary>
        /// Gets or sets whether SearchPropertyLists should be loaded
        /// </summary>
        public bool LoadSearchPropertyList
        {
            get { return this.Load[SqlObjClass.SearchPropertyList]; }
            set { this.Load[SqlObjClass.SearchPropertyList] = value; }
        }
        /// <summary>
        /// Gets or sets whether Sequences should be loaded
        /// </summary>
        public bool LoadSequences
        {
            get { return this.Load[SqlObjClass.Sequence]; }
            set { this.Load[SqlObjClass.Sequence] = value; }
        }
        /// <summary>
        /// Gets or sets whether Tables should be loaded
        /// </summary>
        public bool LoadTables
        {
            get { return this.Load[SqlObjClass.Table]; }
            set { this.Load[SqlObjClass.Table] = value; }
        }
        /// <summary>
        /// Gets or sets whether Triggers (DML) should be loaded
        /// </summary>
        public bool LoadTriggers
        {
            get { return this.Load[SqlObjClass.Trigger]; }
            set { this.Load[SqlObjClass.Trigger] = value; }
        }
        /// <summary>
        /// Gets or sets whether Users should be loaded
        /// </summary>
        public bool LoadUsers
        {
            get { return this.Load[SqlObjClass.User]; }
            set { this.Load[SqlObjClass.User] = value; }
        }
        /// <summary>
        /// Gets or sets whether Views should be loaded
        /// </summary>
        public bool LoadViews
        {
            get { return this.Load[SqlObjClass.View]; }
            set { this.Load[SqlObjClass.View] = value; }
        }

        #endregion
        #region Server loading options
        /// <summary>
        /// Gets or sets whether Alerts should be loaded
        /// </summary>
        public bool LoadAlerts
        {
            get { return this.Load[SqlObjClass.Alert]; }
            set { this.Load[SqlObjClass.Alert] = value; }
        }
        /// <summary>
        /// Gets or sets whether BackupDevicies should be loaded
        /// </summary>
        public bool LoadBackupDevicies
        {
            get { return this.Load[SqlObjClass.BackupDevice]; }
            set { this.Load[SqlObjClass.BackupDevice] = value; }
        }
        /// <summary>
        /// Gets or sets whether Jobs should be loaded
        /// </summary>
        public bool LoadJobs
        {
            get { return this.Load[SqlObjClass.Job]; }
            set { this.Load[SqlObjClass.Job] = value; }
        }
        /// <summary>
        /// Gets or sets whether JobHistories should be loaded
        /// </summary>
        public bool LoadJobHistories
        {
            get { return this.Load[SqlObjClass.JobHistory]; }
            set { this.Load[SqlObjClass.JobHistory] = value; }
        }
        /// <summary>
        /// Gets or sets whether LinkedServers should be loaded
        /// </summary>
        public bool LoadLinkedServers
        {
            get { return this.Load[SqlObjClass.LinkedServer]; }
            set { this.Load[SqlObjClass.LinkedServer] = value; }
        }
        /// <summary>
        /// Gets or sets whether Logins should be loaded
        /// </summary>
        public bool LoadLogins
        {
            get { return this.Load[SqlObjClass.Login]; }
            set { this.Load[SqlObjClass.Login] = value; }
        }
        /// <summary>
        /// Gets or sets whether server roles should be loaded
        /// </summary>
        public bool LoadServerRoles
        {
            get { return this.Load[SqlObjClass.ServerRole]; }
            set { this.Load[SqlObjClass.ServerRole] = value; }
        }
        /// <summary>
        /// Gets or sets whether Operators should be loaded
        /// </summary>
        public bool LoadOperators
        {
            get { return this.Load[SqlObjClass.Operator]; }
            set { this.Load[SqlObjClass.Operator] = value; }
        }
        #endregion
        /// <summary>
        /// Gets all valid ObjTypeClasses collection
        /// </summary>
        public LoadOption Load
        {
            get
            {
                return m_load;
            }
            // The assigned instance is stored as it is, not copied, so later changes through
            // either reference affect both. It must contain every class read by a Load* getter, or
            // that getter throws.
            set
            {
                m_load = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the load should be freed before scripting operation
        /// </summary>
        public bool DontFreeBeforeReload
        {
            get
            {
                return m_dontFreeBeforeReload;
            }
            set
            {
                m_dontFreeBeforeReload = value;
            }
        }
        /// <summary>
        /// Gets or sets at what script type to run the scripting process with
        /// </summary>
        public ObjectScriptType ScriptType
        {
            get
            {
                return m_scriptType;
            }
            set
            {
                m_scriptType = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to script database objects as SQL 2k objects only or not
        /// </summary>
        public bool Is2kCompatible
        {
            get
            {
                return m_is2000Compatible;
            }
            set
            {
                m_is2000Compatible = value;
            }
        }
        /// <summary>
        /// Gets or sets encoding to use when scripting
        /// </summary>
        public System.Text.Encoding ScriptEncoding
        {
            get
            {
                return m_encoding;
            }
            set
            {
                // Null is stored as given; nothing here checks the value.
                m_encoding = value;
            }
        }
        /// <summary>
        /// Gets or sets in what level leave databae objects compatible with
        /// </summary>
        public ScriptCompatibilityLevel ScriptCompatibility
        {
            get
            {
                return m_scriptCompatibility;
            }
            set
            {
                m_scriptCompatibility = value;
            }
        }
        /// <summary>
        /// This is where user sets what SQL version is it using
        /// </summary>
        public ScriptCompatibilityLevel RequiredScriptCompatibility
        {
            get
            {
                return m_requiredScriptCompatibility;
            }
            set
            {
                m_requiredScriptCompatibility = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to add owner comment for external parser or not
        /// </summary>
        public bool AddOwnerCommentForParser // This option will add owner comment inside the object, so when parser parses this script
        // those owners will be used instead of dbo
        {
            get
            {
                return m_addOwnerCommentForParser;
            }
            set
            {
                m_addOwnerCommentForParser = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to use multiline owner comment for external parser or not
        /// </summary>
        public bool UseMultilineOwnerCommentForParser // Set owner comment to be multiline
        {
            get
            {
                return m_useMultilineOwnerCommentForParser;
            }
            set
            {
                m_useMultilineOwnerCommentForParser = value;
            }
        }
        /// <summary>
        /// By default SQL 2005 objects are not scripted when script mode is Auto
        /// Setting this attribute to true scripts can be forced to create objects. Does nothing for 2000.
        /// </summary>
        public bool AlwaysCreate2005Objects // Always create SQL 2005 objects regardless of the setting above
        {
            get
            {
                return m_alwaysCreate2005Objects;
            }
            set
            {
                m_alwaysCreate2005Objects = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to use multiline option for transaction statemens so the are one under another
        /// </summary>
        public bool UseMultiLineTransactionStatement
        {
            get
            {
                return m_useMultiLineTransactionStatement;
            }
            set
            {
                m_useMultiLineTransactionStatement = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to script / sync authorization or ignore
        /// </summary>
        public bool IgnoreAuthorization
        {
            get
            {
                return this.m_ignoreAuthorization;
            }
            set
            {
                this.m_ignoreAuthorization = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to script / sync change tracking or ignore
        /// </summary>
        public bool IgnoreChangeTracking
        {
            get
            {
                return this.m_ignoreChangeTracking;
            }
            set
            {
                this.m_ignoreChangeTracking = value;
            }
        }
        /// <summary>
        /// Gets or sets whether assemblies should be scripted using file or not
        /// Added 30.05.2005
        /// </summary>
        public bool ScriptAssemblyFiles
        {
            get
            {
                return m_scriptAssemblyFiles;
            }
            set
            {
                m_scriptAssemblyFiles = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to add all indexes (no matter of custom or auto-generated names) with objects
        /// NOTE: This option is useful only in sync script type. If script is for compare only, this won't affect the result.
        /// </summary>
        public bool EnforceSyncingSubobjectsNames
        {
            get
            {
                return m_enforceSyncingSubobjectsNames;
            }
            set
            {
                m_enforceSyncingSubobjectsNames = value;
            }
        }

        #region Internal use only

        /// <summary>
        /// Gets or sets whether to use blank or default delimiter in script
        /// Works only if IgnoreIndexOrder, IgnoreCollation and IgnoreDefaults
        /// This property was added as a part of the move-to-different-collation stuff
        /// </summary>
        public bool UseBlankDelimiter
        {
            get
            {
                return m_useBlankDelimiter;
            }
            set
            {
                m_useBlankDelimiter = value;
            }
        }
        /// <summary>
        /// Enforces scripting Indexes, FKs and Triggers even if there are conflicts with filters for tables, views, functions and procedures
        /// </summary>
        public bool EnforceScriptingIgnoredSubobjects
        {
            get
            {
                return m_enforceScriptingIgnoredSubobjects;
            }
            set
            {
                m_enforceScriptingIgnoredSubobjects = value;
            }
        }
        /// <summary>
        /// Gets or sets whether scripts that use existence check should be forced or not
        /// This applies to SQL 2005 objects mostly and old style checkings will work.
        /// </summary>
        public bool CheckForExistence
        {
            get
            {
                return m_checkForExistence;
            }
            set
            {
                m_checkForExistence = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to drop or not permissions on objects or not
        /// NOTE: This should be used only in special cases, since ALL of the permissions
        /// that were removed, won't be recovered
        /// </summary>
        public bool DontDropPermissions
        {
            get
            {
                return m_dontDropPermissions;
            }
            set
            {
                m_dontDropPermissions = value;
            }
        }

        /// <summary>
        /// Gets or sets whether trigger and procedures should be scripted or not
        /// This is intended to work like DontScriptTriggers, but a little bit broader
        /// </summary>
        public bool DontScriptTriggersAndProcedures
        {
            get
            {
                return m_dontScriptTriggersAndProcedures;
            }
            set
            {
                m_dontScriptTriggersAndProcedures = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to script SQL DB options or to ignore it
        /// </summary>
        public bool IgnoreOptions
        {
            get
            {
                return m_ignoreOptions;
            }
            set
            {
                m_ignoreOptions = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to load system objects or ignore them
        /// Added 25.05.2004 for analyzer to be able to script user with principle_id less than 5
        /// </summary>
        public bool LoadSystemObjects
        {
            get
            {
                return m_loadSystemObjects;
            }
            set
            {
                m_loadSystemObjects = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets whether Fillfactor should be ignored in the script or not.
        /// This option is used in SQLDataExtract
        /// </summary>
        public bool IgnoreFillfactor
        {
            get
            {
                return m_ignoreFillfactor;
            }
            set
            {
                m_ignoreFillfactor = value;
            }
        }
        /// <summary>
        /// Gets a value in the case of synchronization to ignore the 
        /// index sort order.
        /// </summary>
        public bool IgnoreIndexSortOrder
        {
            get
            {
                return m_ignoreIndexOrder;
            }
            set
            {
                m_ignoreIndexOrder = value;
            }
        }
        /// <summary>
        /// Specifies whether to ignore index lock
        /// </summary>
        public bool IgnoreIndexLock
        {
            get
            {
                return m_ignoreIndexLock;
            }
            set
            {
                m_ignoreIndexLock = value;
            }
        }
        /// <summary>
        /// Specifies whether to ignore index filter
        /// </summary>
        public bool IgnoreIndexFilter
        {
            get
            {
                return m_ignoreIndexFilter;
            }
            set
            {
                m_ignoreIndexFilter = value;
            }
        }
        /// <summary>
        /// Specifies whether to ignore index spatial option
        /// </summary>
        public bool IgnoreIndexSpatial
        {
            get
            {
                return m_ignoreIndexSpatial;
            }
            set
            {
                m_ignoreIndexSpatial = value;
            }
        }        
        /// <summary>
        /// Gets a value in the case of synchronization to ignore the 
        /// NOT FOR REPLICATION attribute upon triggers.
        /// </summary>
        public bool IgnoreNotForReplication
        {
            get
            {
                return m_ignoreNotForReplication;
            }
            set
            {
                m_ignoreNotForReplication = value;
            }
        }
        /// <summary>
        /// Gets or sets whether WITH NOCHECK should be ignored in script or not
        /// </summary>
        public bool IgnoreWithNoCheck
        {
            get
            {
                return m_ignoreWithNoCheck;
            }
            set
            {
                m_ignoreWithNoCheck = value;
            }
        }
        /// <summary>
        /// Gets or sets whether IgnoreForeignKeysActions should be ignored in script or not
        /// </summary>
        public bool IgnoreForeignKeysActions
        {
            get
            {
                return m_ignoreForeignKeysActions;
            }
            set
            {
                m_ignoreForeignKeysActions = value;
            }
        }
        /// <summary>
        /// Gets or sets whether IgnoreIdentitySeedAndIncrement should be ignored in script or not
        /// </summary>
        public bool IgnoreIdentitySeedAndIncrement
        {
            get
            {
                return m_ignoreIdentitySeedAndIncrement;
            }
            set
            {
                m_ignoreIdentitySeedAndIncrement = value;
            }
        }
        /// <summary>
        /// Gets or sets whether Identity should be ignored in script or not
        /// </summary>
        public bool IgnoreIdentity
        {
            get
            {
                return m_ignoreIdentity;
            }
            set
            {
                m_ignoreIdentity = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to ignore replication triggers while scripting
        /// </summary>
        public bool IgnoreReplicationTriggers
        {
            get
            {
                return m_ignoreReplicationTriggers;
            }
            set
            {
                m_ignoreReplicationTriggers = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to ignore DMl trigger order
        /// </summary>
        public bool IgnoreDmlTriggersOrder
        {
            get
            {
                return m_ignoreDmlTriggersOrder;
            }
            set
            {
                m_ignoreDmlTriggersOrder = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to include CLR Objects (assemblies) or ignore them completely
        /// </summary>
        public bool LoadCLRObjects
        {
            get
            {
                return m_loadClrObjects;
            }
            set
            {
                m_loadClrObjects = value;
            }
        }
        /// <summary>
        /// Sets whether to script WITH ENCRYPTION in script or not (added only if Encryption version object was loaded)
        /// </summary>
        public bool AddWithEncryption
        {
            get
            {
                return m_addWithEncryption;
            }
            set
            {
                m_addWithEncryption = value;
            }
        }
        /// <summary>
        /// Sets whether to use mapped logins as owners or to allow it to use owners as they are in source
        /// </summary>
        public bool UseMappedOwners
        {
            get
            {
                return m_useMappedOwners;
            }
            set
            {
                m_useMappedOwners = value;
            }
        }
        /// <summary>
        /// Allow objects to drop references if any on the object are found
        /// </summary>
        public bool DontDropReferencesForTables
        {
            get
            {
                return m_dontDropReferencesForTables;
            }
            set
            {
                m_dontDropReferencesForTables = value;
            }
        }
        /// <summary>
        /// Should script system objects in analyzer mode (when AddOwnerComment is set to true)?
        /// </summary>
        public bool ScriptSystemObjectsForParser
        {
            get
            {
                return m_scriptSystemObjectsForParser;
            }
            set
            {
                m_scriptSystemObjectsForParser = value;
            }
        }
        /// <summary>
        /// Controls whether to always load users and schemas regardless the situation
        /// </summary>
        public bool AlwaysLoadUsersAndSchemas
        {
            get
            {
                return m_alwaysLoadUsersAndSchemas;
            }
            set
            {
                m_alwaysLoadUsersAndSchemas = value;
            }
        }
        /// <summary>
        /// Controls whether to use temp procedure usp_get_extended_properties or to do the regular loading and parsing
        /// </summary>
        public bool UseFnListExtendedProperty
        {
            get
            {
                return m_useFnListExtendedProperty;
            }
            set
            {
                m_useFnListExtendedProperty = value;
            }
        }

        /// <summary>
        /// Checks if loading options equals options from another instance
        /// </summary>
        /// <param name="options">Scripting options instance to compare with</param>
        /// <returns>True if equals, otherwise false</returns>
        public bool EqualsLoadingOptions(ScriptingOptions options)
        {
            // Only options that change what gets loaded are compared, so two instances that differ
            // only in scripting or ignore flags count as equal here. A null argument throws on the
            // first field access.
            return
                m_load.Equals(options.m_load) &&
                m_loadClrObjects == options.m_loadClrObjects &&
                m_loadSystemObjects == options.m_loadSystemObjects &&
                m_lightLoadingWithoutScript == options.m_lightLoadingWithoutScript &&
                m_alwaysCreate2005Objects == options.m_alwaysCreate2005Objects;
        }
        /// <summary>
        /// Copies all of the options to destination options
        /// </summary>
        /// <param name="options">Destination options parameter</param>
        public void CopyTo(ScriptingOptions options)
        {
            // The target must not be null; every other step writes into it.
            if (options == null)
                throw new ArgumentNullException("options");

            // Load has a public setter that accepts null, so an empty LoadOption is put in place
            // before copying. This means CopyTo can change the source instance.
            if (m_load == null)
                m_load = new LoadOption();

            // The target's LoadOption is refilled in place rather than replaced, so a reference to
            // it held elsewhere sees the new values.
            m_load.CopyTo(options.m_load);
            options.m_includeTriggers = m_includeTriggers;
            options.m_includeXmlIndexes = m_includeXmlIndexes;              // XML INDEXES INTERNAL ONLY: Added to support separate deployment
            options.m_includeError = m_includeError;
            options.m_useComplexErrorHandlingBlock = m_useComplexErrorHandlingBlock;
            // Strings are immutable, so sharing the reference with the target is enough.
            options.m_author = m_author;
            options.m_legal = m_legal;
            options.m_suppressScriptHeader = m_suppressScriptHeader;
            options.m_suppressComments = m_suppressComments;
            options.m_suppressPrintStatements = m_suppressPrintStatements;
            options.m_ignorePermissions = m_ignorePermissions;
            options.m_ignoreAnsiOptions = m_ignoreAnsiOptions;
            options.m_ignoreAnsiPadding = m_ignoreAnsiPadding;
            options.m_ignoreCaseInNames = m_ignoreCaseInNames;
            options.m_ignoreExtendedProperties = m_ignoreExtendedProperties;
            options.m_ignoreComments = m_ignoreComments;
            options.m_ignoreSpace = m_ignoreSpace;
            options.m_ignoreCase = m_ignoreCase;
            options.m_ignoreBoundDefaults = m_ignoreBoundDefaults;
            options.m_ignoreBoundRules = m_ignoreBoundRules;
            options.m_ignoreCollations = m_ignoreCollations;
            options.m_ignoreColumnOrders = m_ignoreColumnOrders;
            options.m_ignoreChecks = m_ignoreChecks;
            options.m_ignoreDefaults = m_ignoreDefaults;
            options.m_ignoreConstraintNames = m_ignoreConstraintNames;
            options.m_ignoreFileGroups = m_ignoreFileGroups;
            options.m_ignoreForeignKeys = m_ignoreForeignKeys;
            options.m_ignoreFullTextIndexes = m_ignoreFullTextIndexes;      // FULL TEXT INDEXES INTERNAL ONLY: Added to support separate deployment
            options.m_ignoreIndexesName = m_ignoreIndexesName;
            options.m_ignoreIndexes = m_ignoreIndexes;
            options.m_ignorePrimaryKeys = m_ignorePrimaryKeys;
            options.m_ignoreSecondaryAttributes = m_ignoreSecondaryAttributes;
            options.m_ignoreStatistics = m_ignoreStatistics;
            options.m_ignoreUniques = m_ignoreUniques;
            options.m_ignoreUserDefinedDataTypes = m_ignoreUserDefinedDataTypes;
            options.m_ignoreXmlSchemaCollection = m_ignoreXmlSchemaCollection;
            options.m_ignoreLockEscalation = m_ignoreLockEscalation;
            options.m_ignoreDataCompression = m_ignoreDataCompression;
            options.m_ignoreWithEncryption = m_ignoreWithEncryption;
            options.m_ignoreLoadingErrors = m_ignoreLoadingErrors;
            // WithNoObjects passes through unchanged; the enum notes that scripts built with it
            // cannot be used for synchronization.
            options.m_includingOwnersType = m_includingOwnersType;
            options.m_loadClrObjects = m_loadClrObjects;
            // Per the property notes, EnforceSyncingSubobjectsNames and IgnoreCase only matter for
            // one of the two script types, so this value must be copied along with them.
            options.m_scriptType = m_scriptType;
            options.m_is2000Compatible = m_is2000Compatible;
            options.m_manageOwners = m_manageOwners;
            options.m_dontFreeBeforeReload = m_dontFreeBeforeReload;
            options.m_alwaysLoadUsersAndSchemas = m_alwaysLoadUsersAndSchemas;
            options.m_lightLoadingWithoutScript = m_lightLoadingWithoutScript;
            // Only the Encoding reference is assigned, so both instances point to the same
            // Encoding object.
            options.m_encoding = m_encoding;
            options.m_dontScriptFulltextIndexesInsideTable = m_dontScriptFulltextIndexesInsideTable;
            options.m_scriptCompatibility = m_scriptCompatibility;
            options.m_requiredScriptCompatibility = m_requiredScriptCompatibility;
            options.m_ignoreIndexLock = m_ignoreIndexLock;
            options.m_ignoreIndexFilter = m_ignoreIndexFilter;
            options.m_ignoreIndexSpatial = m_ignoreIndexSpatial;
            options.m_useMultiLineTransactionStatement = m_useMultiLineTransactionStatement;
            options.m_useMultilineOwnerCommentForParser = m_useMultilineOwnerCommentForParser;
            options.m_alwaysCreate2005Objects = m_alwaysCreate2005Objects;
            options.m_ignoreAuthorization = m_ignoreAuthorization;
            options.m_ignoreChangeTracking = m_ignoreChangeTracking;
            options.m_scriptAssemblyFiles = m_scriptAssemblyFiles;
            options.m_enforceSyncingSubobjectsNames = m_enforceSyncingSubobjectsNames;
            options.m_checkForExistence = m_checkForExistence;
            // When this is on, permissions are kept in place. The property note says that
            // permissions dropped in the other mode are not restored.
            options.m_dontDropPermissions = m_dontDropPermissions;
            options.m_dontScriptTriggersAndProcedures = m_dontScriptTriggersAndProcedures;
            options.m_ignoreOptions = m_ignoreOptions;
            options.m_loadSystemObjects = m_loadSystemObjects;
            options.m_ignoreFillfactor = m_ignoreFillfactor;
            options.m_ignoreIndexOrder = m_ignoreIndexOrder;
            options.m_ignoreWithNoCheck = m_ignoreWithNoCheck;
            options.m_ignoreForeignKeysActions = m_ignoreForeignKeysActions;
            options.m_ignoreIdentitySeedAndIncrement = m_ignoreIdentitySeedAndIncrement;
            options.m_ignoreIdentity = m_ignoreIdentity;
            options.m_ignoreReplicationTriggers = m_ignoreReplicationTriggers;
            options.m_ignoreDmlTriggersOrder = m_ignoreDmlTriggersOrder;
            options.m_addWithEncryption = m_addWithEncryption;
            options.m_dontDropReferencesForTables = m_dontDropReferencesForTables;
            options.m_scriptSystemObjectsForParser = m_scriptSystemObjectsForParser;
            options.m_useFnListExtendedProperty = m_useFnListExtendedProperty;
            options.m_addOwnerCommentForParser = m_addOwnerCommentForParser;
            options.m_enforceScriptingIgnoredSubobjects = m_enforceScriptingIgnoredSubobjects;
            options.m_ignoreEnabledState = m_ignoreEnabledState;
            options.m_ignoreNotForReplication = m_ignoreNotForReplication;
            options.m_useBlankDelimiter = m_useBlankDelimiter;
            options.m_useMappedOwners = m_useMappedOwners;
        }
    }

}
