/*
 * Wraps one SMO database object and exposes its properties, its child object collections and a few
 * live server queries to the rest of the program. Most child collections are created lazily on
 * first read and cached in fields. Refresh clears part of that cache so the next read rebuilds
 * those collections. Tables, views, stored procedures, user-defined functions and users are
 * bulk-loaded through SMO prefetching before their collection is built. Backup, masking, role and
 * log facts are read with direct SQL over new connections built from the server's connection
 * string, so each read queries the server again. The Scripter property builds a scripting engine
 * matched to the compatibility level and fills the raw script text that RawScript returns.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlServer.Broker;
using Microsoft.Data.SqlClient;
using CompatibilityLevel = SelsaRen.Enforce.SqlMetaData.CompatibilityLevel;
using ReplicationOptions = Microsoft.SqlServer.Management.Smo.ReplicationOptions;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>Represents a database in a server</summary>
    public sealed class Database : SqlServerSubObject, IScriptable
    {
        #region Fields
        /// <summary>
        /// Shared by every Database instance. It is created once by PrefetchScriptingOptions and
        /// passed to each SMO prefetch call.
        /// </summary>
        private static Microsoft.SqlServer.Management.Smo.ScriptingOptions s_prefetchScriptingOptions;
        private readonly Server m_server;
        /// <summary>
        /// This field and the other collection fields below stay null until their property is first
        /// read. Refresh sets some of them back to null to force a rebuild on the next read.
        /// </summary>
        private ApplicationRoleCollection m_applicationRoles;
        private SqlAssemblyCollection m_assemblies;
        private AsymmetricKeyCollection m_asymmetricKeys;
        private CertificateCollection m_certificates;
        private DatabaseOptions m_databaseOptions;
        private DefaultCollection m_defaults;
        private EventNotificationCollection m_eventNotifications;
        private FileGroupCollection m_fileGroups;
        private FullTextCatalogCollection m_fullTextCatalogs;
        private FullTextStoplistCollection m_fullTextStoplists;
        private LogFileCollection m_logFiles;
        private PartitionFunctionCollection m_partitionFunctions;
        private PartitionSchemeCollection m_partitionSchemes;
        private DatabaseRoleCollection m_roles;
        private RuleCollection m_rules;
        private SchemaCollection m_schemas;
        /// <summary>
        /// Built on first use of Scripter. It is set back to null if initialisation throws, so a
        /// later access starts over with a new instance.
        /// </summary>
        private Scripting m_scripter;
        /// <summary>
        /// Backs Selected. Writes go through the setter so that the owning collection's cached
        /// selection is cleared.
        /// </summary>
        private bool m_selected;
        private StoredProcedureCollection m_storedProcedures;
        private SymmetricKeyCollection m_symmetricKeys;
        private SynonymCollection m_synonyms;
        private TableCollection m_tables;
        private DatabaseDdlTriggerCollection m_triggers;
        private UserDefinedDataTypeCollection m_userDefinedDataTypes;
        private UserDefinedFunctionCollection m_userDefinedFunctions;
        private UserDefinedTableTypeCollection m_userDefinedTableTypes;
        private UserCollection m_users;
        private ViewCollection m_views;
        private XmlSchemaCollectionCollection m_xmlSchemaCollections;
        /// <summary>
        /// Written only as a side effect of the Scripter getter, which stores the scripted output
        /// here on every access. String.Empty is what RawScript treats as "not yet scripted".
        /// </summary>
        private string m_rawScript = String.Empty;
        #endregion

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="Database"/> class</summary>
        /// <param name="aSmoDatabase">A Smo.Database object</param>
        /// <param name="aServer">Server that database belongs to</param>
        public Database(Microsoft.SqlServer.Management.Smo.Database aSmoDatabase, Server aServer)
          : base(aServer, aSmoDatabase.Name, aSmoDatabase.ToString())
        {
            // The base constructor has already taken the name and display text from the SMO
            // object. This keeps the SMO object itself for every later property read.
            SmoDatabase = aSmoDatabase;
            m_server = aServer;

            // Unlike the child collections, the service broker is created eagerly. It is built
            // last, so it receives an instance whose SMO object and server are already assigned.
            ServiceBroker = new SelsaRen.Enforce.SqlServer.Broker.ServiceBroker(this);
        }
        #endregion

        #region Properties
        #region Public
        /// <summary>Gets the count of the active connections on the database</summary>
        public int ActiveConnections
        {
            get { return SmoDatabase.ActiveConnections; }
        }

        /// <summary>Gets application roles</summary>
        public ApplicationRoleCollection ApplicationRoles
        {
            get
            {
				// Created on first read and kept for the life of this object. Refresh does not
				// clear this collection, so later reads return the same instance.
				if (m_applicationRoles == null)
					m_applicationRoles = new ApplicationRoleCollection(this);

				return m_applicationRoles;
            }
        }

        /// <summary>Gets assemblies</summary>
        public SqlAssemblyCollection Assemblies
        {
            get
            {
				if (m_assemblies == null)
					m_assemblies = new SqlAssemblyCollection(this);

				return m_assemblies;
            }
        }

        /// <summary>Gets asymmetric key collection which the database contains</summary>
        public AsymmetricKeyCollection AsymmetricKeys
        {
            get
            {
				if (m_asymmetricKeys == null)
					m_asymmetricKeys = new AsymmetricKeyCollection(this);
				
				return m_asymmetricKeys;
            }
        }

        /// <summary>Gets a value whether auto statistics creation is set on the database</summary>
        public bool AutoCreateStatisticsEnabled
        {
            get
            {
                // On servers older than SQL Server 2005 this reports false without reading the SMO
                // property at all. AutoUpdateStatisticsEnabled and IsMirroringEnabled follow the
                // same rule.
                if (!m_server.IsSql2005OrGreater)
                    return false;
                return SmoDatabase.AutoCreateStatisticsEnabled;
            }
        }

        /// <summary>Gets a value whether auto statistics update is set on the database</summary>
        public bool AutoUpdateStatisticsEnabled
        {
            get
            {
                if (!m_server.IsSql2005OrGreater)
                    return false;
                return SmoDatabase.AutoUpdateStatisticsEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the Avg response time to determine speed of the Database
        /// </summary>
        public Dictionary<string, double> AvgResponseTime
        {
            // Nothing in this class assigns it. DatabaseCollection.Tempdb sets it for tempdb only,
            // with "Write" and "Read" keys holding average I/O stall in milliseconds. For other
            // databases it stays null unless set elsewhere.
            set;
            get;
        }

        /// <summary>Gets certificates</summary>
        public CertificateCollection Certificates
        {
            get
            {
				if (m_certificates == null)
					m_certificates = new CertificateCollection(this);
				
				return m_certificates;
            }
        }

        /// <summary>Gets name of the current localisation identifier of the database</summary>
        public string Collation
        {
            get { return SmoDatabase.Collation; }
        }

        /// <summary>Gets the compatibility level of the SQL Server database</summary>
        public CompatibilityLevel CompatibilityLevel
        {
            // The SMO enum is cast through its numeric value, so the two enums must use the same
            // numbers. For example, an SMO value of 110 becomes Level110.
            get { return (CompatibilityLevel)(int)SmoDatabase.CompatibilityLevel; }
        }

        /// <summary>Gets a time where database is created</summary>
        public DateTime CreateDate
        {
            get { return SmoDatabase.CreateDate; }
        }

        /// <summary>Gets database options</summary>
        public DatabaseOptions DatabaseOptions
        {
            get
            {
				if (m_databaseOptions == null)
					m_databaseOptions = new DatabaseOptions(this);
				
				return m_databaseOptions;
            }
        }
        
        /// <summary>Gets a value wheter the owner owns the database</summary>
        public bool DboLogin
        {
            get { return SmoDatabase.DboLogin; }
        }

        /// <summary>Gets default file group</summary>
        public FileGroup DefaultFileGroup
        {
            // Looks up the file group by the name SMO reports as default. Reading this builds the
            // FileGroups collection if it does not exist yet.
            get { return FileGroups[SmoDatabase.DefaultFileGroup]; }
        }

        /// <summary>Gets default definitions</summary>
        public DefaultCollection Defaults
        {
            get
            {
				// Refresh clears this collection, so the first read after a Refresh builds a new
				// one.
				if (m_defaults == null)
					m_defaults = new DefaultCollection(this);
				
				return m_defaults;
            }
        }

        /// <summary>Gets event notifications</summary>
        public EventNotificationCollection EventNotifications
        {
            get
            {
				if (m_eventNotifications == null)
					m_eventNotifications = new EventNotificationCollection(this);
				
				return m_eventNotifications;
            }
        }

        /// <summary>Gets file groups</summary>
        public FileGroupCollection FileGroups
        {
            get
            {
				if (m_fileGroups == null)
					m_fileGroups = new FileGroupCollection(this);
				
				return m_fileGroups;
            }
        }

        /// <summary>Gets full-text catalogs</summary>
        public FullTextCatalogCollection FullTextCatalogs
        {
            get
            {
				if (m_fullTextCatalogs == null)
					m_fullTextCatalogs = new FullTextCatalogCollection(this);
				
				return m_fullTextCatalogs;
            }
        }

        /// <summary>Gets full-text stoplists</summary>
        public FullTextStoplistCollection FullTextStoplists
        {
            get
            {
				if (m_fullTextStoplists == null)
					m_fullTextStoplists = new FullTextStoplistCollection(this);

				return m_fullTextStoplists;
            }
        }

        /// <summary>Gets a value indicating whether the database is case sensitive</summary>
        public bool IsCaseSensitive
        {
            // Reading this goes through Scripter. The first read therefore connects, initialises
            // and reloads the scripting engine, and every read re-runs scripting and overwrites
            // the raw script text.
            get { return !Scripter.Description.IsCaseInsensitive; }
        }

        /// <summary>Gets a value whether the mirroring is enabled</summary>
        public bool IsMirroringEnabled
        {
            get
            {
                if (!m_server.IsSql2005OrGreater)
                    return false;
                return SmoDatabase.IsMirroringEnabled;
            }
        }

        /// <summary>Gets a value whether the objects is a system object</summary>
        public bool IsSystemObject
        {
            get { return SmoDatabase.IsSystemObject; }
        }

        /// <summary>Gets last backup date</summary>
        public DateTime LastBackupDate
        {
            get { return SmoDatabase.LastBackupDate; }
        }

        /// <summary>Gets compatibility level for the last database backup</summary>
        public int? LastDatabaseBackupCompatibilityLevel
        {
            get
            {
                // Stays null when msdb has no backup row for this database.
                int? dbCompatibilityLevel = null;

                // Each backup property opens its own connection with the server's connection
                // string on every read. Nothing is cached, so repeated reads query msdb again.
                using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
                {
                    // Rows come newest first by backup finish time, one per media family joined to
                    // a backup set for this database name.
                    string procedureText = @"SELECT
	bs.compatibility_level
FROM
    msdb.dbo.backupmediafamily bmf
    JOIN
    msdb.dbo.backupset bs ON bs.media_set_id = bmf.media_set_id
WHERE
    bs.database_name = @databaseName
ORDER BY
    bs.backup_finish_date DESC; ";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);
                    // The database name is passed as a parameter, so no quoting is needed in this
                    // query text.
                    com.Parameters.AddWithValue("@databaseName", this.SmoDatabase.Name);

                    using (SqlDataReader reader = com.ExecuteReader())
                    {
                        // Reading continues only while no value has been taken, so the newest row
                        // supplies the level and older rows are ignored.
                        while (reader.Read() && dbCompatibilityLevel == null)
                        {
                            dbCompatibilityLevel = reader[0].ToString().ToInt();
                        }
                    }
                }
                return dbCompatibilityLevel;
            }
        }

        /// <summary>Gets algorithm which the encryption of the database backup uses</summary>
        public string LastDatabaseBackupKeyAlgorithm
        {
            get
            {
                // An empty string means no row has supplied a value yet, and it is also the result
                // when msdb holds no backup for this database.
                string algorithm = string.Empty;

                using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
                {
                    string procedureText = @"SELECT
	bs.key_algorithm
FROM
    msdb.dbo.backupmediafamily bmf
    JOIN
    msdb.dbo.backupset bs ON bs.media_set_id = bmf.media_set_id
WHERE
    bs.database_name = @databaseName
ORDER BY
    bs.backup_finish_date DESC; ";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);
                    com.Parameters.AddWithValue("@databaseName", this.SmoDatabase.Name);

                    using (SqlDataReader reader = com.ExecuteReader())
                    {
                        // A NULL key_algorithm turns into an empty string through DBNull.ToString.
                        // Such a row does not end the loop, so the next older backup row is tried.
                        while (reader.Read() && algorithm == string.Empty)
                        {
                            algorithm = reader[0].ToString();
                        }
                    }
                }
                return algorithm;
            }
        }

        /// <summary>Gets whether is native encryption set on the last database backup</summary>
        public bool LastDatabaseBackupNonNativeEncryptionSet
        {
            get
            {
                using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
                {
                    // Asks the server to read the header of the backup file at the given path.
                    string procedureText = "RESTORE HEADERONLY FROM DISK= @devicePath";
                    // This reads LastDatabaseBackupPhysicalDevicePath, which opens a second
                    // connection of its own. An empty string is passed when no backup row exists.
                    string devicePath = LastDatabaseBackupPhysicalDevicePath;

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);
                    com.Parameters.AddWithValue("@devicePath", devicePath);
                    // The result depends only on whether the command throws. Successful execution
                    // gives false, and any exception, whatever its cause, is caught and gives
                    // true.
                    try
                    {
                        com.ExecuteReader();

                        return false;
                    }
                    catch { return true; }
                }
            }
        }

        /// <summary>The physical path of the latest database backup</summary>
        public string LastDatabaseBackupPhysicalDevicePath
        {
            get
            {
                // Empty when no backup row exists or when every row's device name is NULL.
                string path = string.Empty;

                using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
                {
                    string procedureText = @"SELECT
	bmf.physical_device_name
FROM
    msdb.dbo.backupmediafamily bmf
    JOIN
    msdb.dbo.backupset bs ON bs.media_set_id = bmf.media_set_id
WHERE
    bs.database_name = @databaseName
ORDER BY
    bs.backup_finish_date DESC; ";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);
                    com.Parameters.AddWithValue("@databaseName", this.SmoDatabase.Name);

                    using (SqlDataReader reader = com.ExecuteReader())
                    {
                        // Stops after the first non-empty device name, which is the most recent
                        // backup's, because rows are ordered newest first.
                        while (reader.Read() && path == string.Empty)
                        {
                            path = reader[0].ToString();
                        }
                    }
                }
                return path;
            }
        }

        /// <summary>
        /// Gets value indicating is Master key is encrypted
        /// </summary>
        public bool IsMasterKeyEncrypted
        {
            get
            {
                // Stays false when no sys.databases row matches the name.
                bool encrypted = false;

                using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
                {
                    // sys.databases is server-wide, so the server's default connection string is
                    // enough here. No database context switch is needed.
                    string procedureText = "SELECT d.is_master_key_encrypted_by_server FROM sys.databases AS d WHERE d.name = @databaseName;";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);
                    com.Parameters.AddWithValue("@databaseName", this.SmoDatabase.Name);

                    using (SqlDataReader reader = com.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The boxed column value is compared with true, so both a false value
                            // and a DBNull leave the result false.
                            if (reader[0].Equals(true))
                            {
                                encrypted = true;

                            }
                        }
                    }
                }
                return encrypted;
            }
        }

        /// <summary>Gets orphaned users</summary>
        public List<string> GetOrphanedUsers()
        {
            // Returned empty when the report yields no rows.
            List<string> orphanedUsers = new List<string>();

            using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
            {
                // The name is bracket-quoted with each closing bracket doubled, so "a]b" becomes
                // "[a]]b]". USE then switches the connection to this database before the report
                // procedure runs.
                string procedureText = "USE\r\n[" + this.Name.Replace("]", "]]") + "]\r\nEXEC SP_CHANGE_USERS_LOGIN 'REPORT'";

                con.Open();

                SqlCommand com = new SqlCommand(procedureText, con);

                using (SqlDataReader reader = com.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Only the first column of each report row is kept.
                        orphanedUsers.Add(reader[0].ToString());
                    }
                }
                return orphanedUsers;
            }
        }

        /// <summary>Gets masked columns in the database</summary>
        public Dictionary<string, string> MaskedColumns
        {
            get
            {
                // Keyed by column name with the table name as value. A column name that is masked
                // in two tables keeps only the table from the later row.
                Dictionary<string, string> maskedColumns = new Dictionary<string, string>();

                // The connection string is copied with InitialCatalog set to this database, so the
                // sys views below describe this database and not the login's default one.
                using (SqlConnection con = new SqlConnection(
                  new SqlConnectionStringBuilder(Parent.ConnectionString)
                  { InitialCatalog = SmoDatabase.Name }.ConnectionString))
                {
                    string procedureText = "SELECT c.name as 'Column name', tbl.name as 'Table name', c.masking_function  as 'Masking function' FROM sys.masked_columns AS c JOIN sys.tables AS tbl ON c.[object_id] = tbl.[object_id] WHERE is_masked = 1; ";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);

                    using (SqlDataReader reader = com.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The indexer assigns rather than adds, so a repeated column name
                            // overwrites the earlier entry instead of throwing.
                            maskedColumns[reader[0].ToString()] = reader[1].ToString();
                        }
                    }
                }
                return maskedColumns;
            }
        }

        /// <summary>
        /// Gets fixed roles
        /// </summary>
        public Dictionary<string, string> FixedRoles
        {
            get
            {
                // Each key is "role.member" and each value is the member name. A role without
                // members appears once as "role.No members".
                Dictionary<string, string> fixedRoles = new Dictionary<string, string>();

                using (SqlConnection con = new SqlConnection(Parent.ConnectionString))
                {
                    // Closing brackets are doubled so the name stays inside one bracketed
                    // identifier in the USE statement.
                    string quotedDatabaseName = "[" + this.SmoDatabase.Name.Replace("]", "]]") + "]";
                    // The RIGHT join keeps every principal of type 'R' even when it has no
                    // membership rows. ISNULL then supplies "No members" for those roles.
                    string procedureText = $"use {quotedDatabaseName} SELECT DP1.name AS DatabaseRoleName, "
                              + "isnull(DP2.name, 'No members') AS DatabaseUserName "
                              + "FROM sys.database_role_members AS DRM "
                              + "RIGHT OUTER JOIN sys.database_principals AS DP1 "
                              + "ON DRM.role_principal_id = DP1.principal_id "
                              + "LEFT OUTER JOIN sys.database_principals AS DP2"
                              + "\tON DRM.member_principal_id = DP2.principal_id "
                              + "WHERE DP1.type = 'R' "
                              + "ORDER BY DP1.name; ";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);

                    using (SqlDataReader reader = com.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Dictionary.Add throws ArgumentException if the same role and member
                            // pair is read twice.
                            fixedRoles.Add($"{reader[0].ToString()}.{reader[1].ToString()}", $"{reader[1].ToString()}");
                        }
                    }
                }
                return fixedRoles;
            }
        }

        /// <summary>Gets the last log backup date</summary>
        public DateTime LastLogBackupDate
        {
            get { return SmoDatabase.LastLogBackupDate; }
        }

        /// <summary>Gets log files</summary>
        public LogFileCollection LogFiles
        {
            get
            {
				if (m_logFiles == null)
					m_logFiles = new LogFileCollection(this);
				
				return m_logFiles;
            }
        }

        /// <summary>Gets max size</summary>
        public double MaxSize
        {
            // The value is SMO's Size property, passed through unchanged.
            get { return SmoDatabase.Size; }
        }

        /// <summary>Gets owner</summary>
        public string Owner
        {
            get { return SmoDatabase.Owner; }
        }

        /// <summary>Gets server in which the SQL Server database is located</summary>
        public Server Parent
        {
            // Parent is simply the Server this database was constructed with.
            get { return Server; }
        }

        /// <summary>Gets the parent object</summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return Parent; }
        }

        /// <summary>Gets partition functions</summary>
        public PartitionFunctionCollection PartitionFunctions
        {
            get
            {
				if (m_partitionFunctions == null)
					m_partitionFunctions = new PartitionFunctionCollection(this);
				
				return m_partitionFunctions;
            }
        }

        /// <summary>Gets partition schemes</summary>
        public PartitionSchemeCollection PartitionSchemes
        {
            get
            {
				if (m_partitionSchemes == null)
					m_partitionSchemes = new PartitionSchemeCollection(this);
				
				return m_partitionSchemes;
            }
        }

        /// <summary>Gets prefetch SMO scripting options</summary>
        private static Microsoft.SqlServer.Management.Smo.ScriptingOptions PrefetchScriptingOptions
        {
            get
            {
                // Created on first read and then reused by every instance. AllowSystemObjects is
                // false, so SMO prefetching leaves system objects out.
                if (s_prefetchScriptingOptions == null)
                {
                    s_prefetchScriptingOptions = new Microsoft.SqlServer.Management.Smo.ScriptingOptions();
                    s_prefetchScriptingOptions.AllowSystemObjects = false;
                }
                return s_prefetchScriptingOptions;
            }
        }

        /// <summary>Gets raw script of the object</summary>
        public string RawScript
        {
            get
            {
                // While nothing has been scripted yet, reading IsCaseSensitive forces the Scripter
                // getter to run, and that getter writes m_rawScript as a side effect.
                if (m_rawScript == string.Empty)
                {
                    bool unused = IsCaseSensitive;
                }
                return m_rawScript;
            }
        }

        /// <summary>Gets the replication options document for the database object</summary>
        public ReplicationOptions ReplicationOptions
        {
            get { return SmoDatabase.ReplicationOptions; }
        }

        /// <summary>Gets database roles</summary>
        public DatabaseRoleCollection Roles
        {
            get
            {
				if (m_roles == null)
					m_roles = new DatabaseRoleCollection(this, true);
				
				return m_roles;
            }
        }

        /// <summary>Gets rules</summary>
        public RuleCollection Rules
        {
            get
            {
				if (m_rules == null)
					m_rules = new RuleCollection(this);
				
				return m_rules;
            }
        }

        /// <summary>Gets schemas</summary>
        public SchemaCollection Schemas
        {
            get
            {
				if (m_schemas == null)
					m_schemas = new SchemaCollection(this);
				
				return m_schemas;
            }
        }

        /// <summary>Gets scripter</summary>
        internal Scripting Scripter
        {
            get
            {
                // Everything inside this block runs once per instance. The Script call after it
                // runs on every access.
                if (m_scripter == null)
                {
                    m_scripter = new Scripting();
                    m_scripter.UseDecry = true;
                    m_scripter.FormatProvider.Options.AlwaysCreate2005Objects = true;
                    // Maps the database compatibility level to a script compatibility target. Any
                    // level not listed here, including all values above 120, falls through to
                    // Sql2016.
                    switch (CompatibilityLevel)
                    {
                        case CompatibilityLevel.Level60:
                        case CompatibilityLevel.Level65:
                        case CompatibilityLevel.Level70:
                            m_scripter.FormatProvider.Options.ScriptCompatibility =
                              ScriptCompatibilityLevel.Sql70;
                            break;
                        case CompatibilityLevel.Level80:
                            m_scripter.FormatProvider.Options.ScriptCompatibility =
                              ScriptCompatibilityLevel.Sql2000;
                            break;
                        case CompatibilityLevel.Level90:
                            m_scripter.FormatProvider.Options.ScriptCompatibility =
                              ScriptCompatibilityLevel.Sql2005;
                            break;
                        case CompatibilityLevel.Level100:
                            m_scripter.FormatProvider.Options.ScriptCompatibility =
                              ScriptCompatibilityLevel.Sql2008R2;
                            break;
                        case CompatibilityLevel.Level105:
                            m_scripter.FormatProvider.Options.ScriptCompatibility =
                              ScriptCompatibilityLevel.Sql2008;
                            break;
                        case CompatibilityLevel.Level110:
                            m_scripter.FormatProvider.Options.ScriptCompatibility=
                              ScriptCompatibilityLevel.Sql2012;
                            break;
                        case CompatibilityLevel.Level120:
                            m_scripter.FormatProvider.Options.ScriptCompatibility=
                                ScriptCompatibilityLevel.Sql2014;
                            break;
                        default:
                            m_scripter.FormatProvider.Options.ScriptCompatibility =
                              ScriptCompatibilityLevel.Sql2016;
                            break;
                    }

                    // This connection only carries a connection string pointed at this database
                    // through InitialCatalog. Init receives a System.Data.SqlClient connection
                    // built from that string.
                    SqlConnection conn = new SqlConnection(
                      new SqlConnectionStringBuilder(Parent.ConnectionString)
                      { InitialCatalog = SmoDatabase.Name }.ConnectionString);

                    m_scripter.FormatProvider.Options.LoadCLRObjects = true;
                    m_scripter.FormatProvider.Options.ScriptAssemblyFiles = true;

                    // Turns on loading for assemblies and triggers, in addition to the CLR object
                    // and assembly file options set above.
                    m_scripter.FormatProvider.Options.Load[SqlObjClass.Assembly] = true;
                    m_scripter.FormatProvider.Options.Load[SqlObjClass.Trigger] = true;
                    try
                    {
                        // Init has to come before Reload. Both talk to the server, so either one
                        // can throw here.
                        m_scripter.Init(new System.Data.SqlClient.SqlConnection(conn.ConnectionString));
                        m_scripter.Reload();
                    }
                    catch
                    {
                        // Clearing the field keeps a half-initialised engine from being reused.
                        // The original exception is rethrown to the caller.
                        m_scripter = null;
                        throw;
                    }
                }

                // Runs on every access, not only the first, so each read of Scripter or
                // IsCaseSensitive rescripts the database and replaces the stored raw script text.
                m_scripter.Script(out m_rawScript);
                return m_scripter;
            }
        }

        /// <summary>Gets selection for given database</summary>
        public bool Selected
        {
            set
            {
                // Clearing the collection's cached selection makes DatabaseCollection.Selected
                // rebuild the list from current flags on its next read.
                m_selected = value;
                Server.Databases.UpdateSelected();
            }

            get { return m_selected; }
        }

        /// <summary>Gets the service broker for the database object</summary>
        public SelsaRen.Enforce.SqlServer.Broker.ServiceBroker ServiceBroker
        {
            get;
        }

        /// <summary>Gets a Smo.Database object</summary>
        public Microsoft.SqlServer.Management.Smo.Database SmoDatabase
        {
            get;
        }

        /// <summary>Gets SQL Server database type</summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Database; }
        }

        /// <summary>Gets current status of the SQL database</summary>
        public DatabaseStatus Status
        {
            get { return (DatabaseStatus)SmoDatabase.Status; }
        }

        /// <summary>Gets stored procedures</summary>
        public StoredProcedureCollection StoredProcedures
        {
            get
            {
                // SMO first bulk-loads all stored procedures of this database, and then the
                // wrapper collection is built. Refresh clears this field, so prefetching happens
                // again after it.
                if (m_storedProcedures == null)
                {
                    PrefetchObjects(typeof(Microsoft.SqlServer.Management.Smo.StoredProcedure));
                    m_storedProcedures = new StoredProcedureCollection(this);
                }
                return m_storedProcedures;
            }
        }

        /// <summary>Gets symmetric key collection which the database contains</summary>
        public SymmetricKeyCollection SymmetricKeys
        {
            get
            {
				if (m_symmetricKeys == null)
					m_symmetricKeys = new SymmetricKeyCollection(this);

				return m_symmetricKeys;
            }
        }

        /// <summary>Gets synonyms</summary>
        public SynonymCollection Synonyms
        {
            get
            {
				if (m_synonyms == null)
					m_synonyms = new SynonymCollection(this);
				
				return m_synonyms;
            }
        }

        /// <summary>Gets tables</summary>
        public TableCollection Tables
        {
            get
            {
                if (m_tables == null)
                {
                    // Same pattern as stored procedures: tables are prefetched before the wrapper
                    // collection is built.
                    PrefetchObjects(typeof(Microsoft.SqlServer.Management.Smo.Table));
                    m_tables = new TableCollection(this, true);
                }
                return m_tables;
            }
        }

        /// <summary>Gets the Event triggers scoped to a database</summary>
        public DatabaseDdlTriggerCollection Triggers
        {
            get
            {
				if (m_triggers == null)
					m_triggers = new DatabaseDdlTriggerCollection(this);
				
				return m_triggers;
            }
        }

        /// <summary>Gets a value whether Trustworthy is turned on</summary>
        public bool Trustworthy
        {
            get { return SmoDatabase.Trustworthy; }
        }

        /// <summary>Gets user defined data types</summary>
        public UserDefinedDataTypeCollection UserDefinedDataTypes
        {
            get
            {
				if (m_userDefinedDataTypes == null)
					m_userDefinedDataTypes = new UserDefinedDataTypeCollection(this);

				return m_userDefinedDataTypes;
            }
        }

        /// <summary>Gets the user defined functions</summary>
        public UserDefinedFunctionCollection UserDefinedFunctions
        {
            get
            {
                if (m_userDefinedFunctions == null)
                {
                    // Aggregates and functions are prefetched as two separate calls before the
                    // single wrapper collection is created.
                    PrefetchObjects(typeof(Microsoft.SqlServer.Management.Smo.UserDefinedAggregate));
                    PrefetchObjects(typeof(Microsoft.SqlServer.Management.Smo.UserDefinedFunction));
                    m_userDefinedFunctions = new UserDefinedFunctionCollection(this);
                }
                return m_userDefinedFunctions;
            }
        }

        /// <summary>Gets user defined table types</summary>
        public UserDefinedTableTypeCollection UserDefinedTableTypes
        {
            get
            {
				if (m_userDefinedTableTypes == null)
					m_userDefinedTableTypes = new UserDefinedTableTypeCollection(this);

				return m_userDefinedTableTypes;
            }
        }

        /// <summary>Gets users</summary>
        public UserCollection Users
        {
            get
            {
                if (m_users == null)
                {
                    // Users are prefetched, but Refresh does not clear this collection, so it is
                    // prefetched only once per instance.
                    PrefetchObjects(typeof(Microsoft.SqlServer.Management.Smo.User));
                    m_users = new UserCollection(this);
                }
                return m_users;
            }
        }

        /// <summary>Gets views</summary>
        public ViewCollection Views
        {
            get
            {
                if (m_views == null)
                {
                    PrefetchObjects(typeof(Microsoft.SqlServer.Management.Smo.View));
                    m_views = new ViewCollection(this);
                }
                return m_views;
            }
        }

        /// <summary>Gets number of virtual log files</summary>
        public int Vlf
        {
            get
            {
                using (SqlConnection con = new SqlConnection(
                  new SqlConnectionStringBuilder(Parent.ConnectionString)
                  { InitialCatalog = SmoDatabase.Name }.ConnectionString))
                {
                    // DBCC LOGINFO returns one row per virtual log file, so the row count is the
                    // VLF count. It runs in this database, selected through InitialCatalog.
                    string procedureText = "EXEC('DBCC LOGINFO')";

                    con.Open();

                    SqlCommand com = new SqlCommand(procedureText, con);

                    SqlDataReader reader = com.ExecuteReader();

                    int vlf = 0;
                    while (reader.Read())
                    {
                        vlf++;
                    }

                    return vlf;
                }
            }
        }

        /// <summary>Gets XML schema collections</summary>
        public XmlSchemaCollectionCollection XmlSchemaCollections
        {
            get
            {
				if (m_xmlSchemaCollections == null)
					m_xmlSchemaCollections = new XmlSchemaCollectionCollection(this);
				
				return m_xmlSchemaCollections;
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Public
        /// <summary>Scripts out a current object using multiple references</summary>
        /// <returns>SQL script representing the current object</returns>
        public string Script()
        {
            // Delegates to the base class scripting helper with the SMO database object.
            return GetSqlScript(SmoDatabase);
        }

        /// <summary>Enumerates database permissions on the object</summary>
        /// <returns>A collection of database permission info</returns>
        public DatabasePermissionInfo[] EnumDatabasePermissions()
        {
            // The overloads without a permission set pass null as the filter argument to
            // CreateFromSmo. The grantee overloads only narrow the SMO enumeration itself.
            return DatabasePermissionInfo.CreateFromSmo(SmoDatabase.EnumDatabasePermissions(), null);
        }

        /// <summary>Enumerates database permissions on the object that have the specified permissions</summary>
        /// <param name="permissions">permissions that we filter by</param>
        /// <returns>A collection of database permission info</returns>
        public DatabasePermissionInfo[] EnumDatabasePermissions(DatabasePermissionSet permissions)
        {
            return DatabasePermissionInfo.CreateFromSmo(SmoDatabase.EnumDatabasePermissions(), permissions);
        }

        /// <summary>Enumerates database permissions on the object that are owned by a specified user</summary>
        /// <param name="granteeName">Grantee name of user account</param>
        /// <returns>A collection of database permission info</returns>
        public DatabasePermissionInfo[] EnumDatabasePermissions(string granteeName)
        {
            return DatabasePermissionInfo.CreateFromSmo(SmoDatabase.EnumDatabasePermissions(granteeName), null);
        }

        /// <summary>Enumerates database permissions on the object that are owned by a specified user and have the specified permissions</summary>
        /// <param name="granteeName">Grantee name of user account</param>
        /// <param name="permissions">permissions that we filter by</param>
        /// <returns>A collection of database permission info</returns>
        public DatabasePermissionInfo[] EnumDatabasePermissions(string granteeName, DatabasePermissionSet permissions)
        {
            return DatabasePermissionInfo.CreateFromSmo(SmoDatabase.EnumDatabasePermissions(granteeName), permissions);
        }

        /// <summary>Enumerates the object permissions on the object that apply to the securable</summary>
        /// <returns>A collection of object permission info</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions()
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoDatabase.EnumObjectPermissions(), null);
        }

        /// <summary>Enumerates the object permissions on the object that have the specified permissions</summary>
        /// <param name="permissions">permissions that we filter by</param>
        /// <returns>A collection of object permission info</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoDatabase.EnumObjectPermissions(), permissions);
        }

        /// <summary>Enumerates object permissions on the object that are owned by the server securable</summary>
        /// <param name="granteeName">Grantee name of user account</param>
        /// <returns>A collection of object permission info</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoDatabase.EnumObjectPermissions(granteeName), null);
        }

        /// <summary>Enumerates database permissions on the object that are owned by the server securable and have the specified permissions</summary>
        /// <param name="granteeName">Grantee name of user account</param>
        /// <param name="permissions">permissions that we filter by</param>
        /// <returns>A collection of database permission info</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoDatabase.EnumObjectPermissions(granteeName), permissions);
        }
        #endregion

        #region Internal
        /// <summary>Refresh the tables, stored procedures, views and user defined functions to check the new records.</summary>
        internal void Refresh()
        {
            // Nulls the cached collections listed here so their getters rebuild them, and prefetch
            // again where they do, on the next read. Collections not listed, such as users,
            // synonyms or the scripter, stay cached.
            m_schemas = null;
            m_tables = null;
            m_views = null;
            m_storedProcedures = null;
            m_userDefinedFunctions = null;
            m_defaults = null;
            m_roles = null;
            m_rules = null;
            m_fullTextCatalogs = null;
            m_fullTextStoplists = null;
            m_schemas = null;
        }

        #endregion

        #region Private
        /// <summary>
        /// Prefetches objects
        /// </summary>
        private void PrefetchObjects(Type type)
        {
            // Any prefetch failure is swallowed, so the calling getter still goes on to build its
            // wrapper collection.
            try
            {
                SmoDatabase.PrefetchObjects(type, PrefetchScriptingOptions);
            }
            catch
            {
            }
        }
        #endregion
        #endregion
    }
}
