using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using SelsaRen.Common.Decry;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Metadata source over a live SQL Server connection. Each rowset runs the catalog query of the
    /// matching metadata class (for example Tables2016.GetQuery()) of the highest version that is
    /// not newer than the server, and hands the rows out as a reader.
    /// </summary>
    public class SqlMetadataSource : IMetadataSource
    {
        private static readonly string[] s_versionSuffixes = { "2019", "2017", "2016", "2014", "2012", "2008", "2005", "2000", "70" };

        private readonly SqlConnection m_connection;
        private readonly bool m_ownsConnection;
        private readonly Dictionary<string, DataTable> m_cache = new Dictionary<string, DataTable>();
        private readonly Decryptor m_decryptor = new Decryptor();
        private DbDescription m_description;
        private int m_serverVersion;
        private string m_currentUser = string.Empty;
        private string m_defaultSchema = string.Empty;
        private bool m_isDbo;
        private bool m_isAzure;
        private string m_objectIdFilter;

        public event OnCheckCancel OnCheckCancel;

        public SqlMetadataSource(SqlConnection connection)
        {
            m_connection = connection;
        }

        public SqlMetadataSource(string connectionString)
            : this(new SqlConnection(connectionString))
        {
            m_ownsConnection = true;
            TryConnect();
        }

        public SqlConnection Connection => m_connection;

        public string DefaultSchema => m_defaultSchema;

        public bool TryConnect()
        {
            try
            {
                if (m_connection.State != ConnectionState.Open)
                    m_connection.Open();
                m_serverVersion = new Version(m_connection.ServerVersion).Major;
                using (SqlCommand command = m_connection.CreateCommand())
                {
                    command.CommandText = "SELECT DB_NAME(), @@SERVERNAME, USER_NAME(), SCHEMA_NAME(), IS_MEMBER('db_owner'), SERVERPROPERTY('EngineEdition')";
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        reader.Read();
                        m_description = new DbDescription();
                        m_description.Name = reader.IsDBNull(0) ? string.Empty : reader.GetString(0);
                        m_description.ServerName = reader.IsDBNull(1) ? m_connection.DataSource : reader.GetString(1);
                        m_currentUser = reader.IsDBNull(2) ? string.Empty : reader.GetString(2);
                        m_defaultSchema = reader.IsDBNull(3) ? string.Empty : reader.GetString(3);
                        m_isDbo = !reader.IsDBNull(4) && Convert.ToInt32(reader.GetValue(4)) == 1;
                        m_isAzure = !reader.IsDBNull(5) && Convert.ToInt32(reader.GetValue(5)) == 5;
                    }
                }
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        public void CloseConnection()
        {
            m_cache.Clear();
            if (m_ownsConnection)
                m_connection.Close();
        }

        /// <summary>
        /// Runs a query and returns all its rows.
        /// </summary>
        public DataTable ExecuteQuery(string query)
        {
            DataTable table = new DataTable();
            using (SqlCommand command = m_connection.CreateCommand())
            {
                command.CommandText = query;
                command.CommandTimeout = 0;
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    adapter.Fill(table);
            }
            return table;
        }

        public void FillDataTables()
        {
        }

        public void FillObjectsList()
        {
            m_objectIdFilter = null;
            m_cache.Clear();
        }

        /// <summary>
        /// Restricts the object list to the object with this id (an empty id reads all objects).
        /// </summary>
        public void FillObjectsList(string objectId, bool keepCache)
        {
            m_objectIdFilter = string.IsNullOrEmpty(objectId) ? null : objectId;
            if (!keepCache)
                m_cache.Clear();
        }

        public bool IsAzure => m_isAzure;

        public void FillMetadata()
        {
        }

        public ISqlObject[] ObjectsFilter { get; set; }

        public SqlObjClass ObjectClassFilter { get; set; }

        public bool IsOffline => false;

        /// <summary>
        /// Runs the query of the newest metadata class named prefix + version that the server
        /// supports; null when this library has no query of that name.
        /// </summary>
        private DbDataReader GetRowset(params string[] prefixes)
        {
            OnCheckCancel?.Invoke();
            foreach (string prefix in prefixes)
            {
                DataTable table;
                if (m_cache.TryGetValue(prefix, out table))
                    return table == null ? null : table.CreateDataReader();
                MethodInfo getQuery = FindQueryMethod(prefix);
                if (getQuery == null)
                    continue;
                table = new DataTable(prefix);
                using (SqlCommand command = m_connection.CreateCommand())
                {
                    command.CommandText = (string)getQuery.Invoke(null, null);
                    command.CommandTimeout = 0;
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                        adapter.Fill(table);
                }
                m_cache[prefix] = table;
                return table.CreateDataReader();
            }
            return null;
        }

        private MethodInfo FindQueryMethod(string prefix)
        {
            Assembly assembly = typeof(SqlMetadataSource).Assembly;
            foreach (string suffix in s_versionSuffixes)
            {
                int version = suffix == "70" ? 7 : VersionOfYear(int.Parse(suffix));
                if (version > m_serverVersion)
                    continue;
                Type type = assembly.GetType("SelsaRen.Common.Scripting.Metadata." + prefix + suffix);
                if (type == null)
                    continue;
                MethodInfo method = type.GetMethod("GetQuery", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (method != null)
                    return method;
            }
            return null;
        }

        private static int VersionOfYear(int year)
        {
            switch (year)
            {
                case 2000: return 8;
                case 2005: return 9;
                case 2008: return 10;
                case 2012: return 11;
                case 2014: return 12;
                case 2016: return 13;
                case 2017: return 14;
                default: return 15;
            }
        }

        public DbDataReader DatabaseInfo => GetRowset("DbInfo");
        public DbDataReader Objects => FilterById(GetRowset("AllObjects", "Objects"));

        private DbDataReader FilterById(DbDataReader reader)
        {
            if (reader == null || m_objectIdFilter == null)
                return reader;
            DataTable table = new DataTable();
            table.Load(reader);
            DataTable filtered = table.Clone();
            foreach (DataRow row in table.Rows)
                if (Convert.ToString(row[0], System.Globalization.CultureInfo.InvariantCulture) == m_objectIdFilter)
                    filtered.ImportRow(row);
            return filtered.CreateDataReader();
        }

        public DbDataReader LightTablesColumns => GetRowset("LightTableColumns");
        public DbDataReader IndexesLight => GetRowset("LightIndexes");
        public DbDataReader LightXmlIndexes => GetRowset("LightXmlIndexes");
        public DbDataReader ReferencesWithColumnNames => GetRowset("ForeignKeysWithColumnNames");

        /// <summary>
        /// The extended properties with this name.
        /// </summary>
        public DbDataReader GetExtendedPropertiesByName(string propertyName)
        {
            DbDataReader reader = GetRowset("ExtendedProperties");
            if (reader == null)
                return null;
            DataTable table = new DataTable();
            table.Load(reader);
            DataTable filtered = table.Clone();
            foreach (DataRow row in table.Rows)
                if (string.Equals(row[ExtendedProperties2005.PROPERTY_NAME] as string, propertyName, StringComparison.Ordinal))
                    filtered.ImportRow(row);
            return filtered.CreateDataReader();
        }
        public DbDataReader ObjectsMetadata => GetRowset("AllObjectsMetadata");
        public DbDataReader Users => GetRowset("Users");
        public DbDataReader Types => GetRowset("Types");
        public DbDataReader Files => GetRowset("Files");
        public DbDataReader Filegroups => GetRowset("Filegroups");
        public DbDataReader Tables => GetRowset("Tables");
        public DbDataReader Views => GetRowset("Views");
        public DbDataReader TablesColumns => GetRowset("AllTableColumns", "TableColumns");
        public DbDataReader Triggers => GetRowset("Triggers");
        public DbDataReader Statistics => GetRowset("Statistics");
        public DbDataReader Permissions => GetRowset("Permissions");
        public DbDataReader Subobjects => GetRowset("Subobjects");
        public DbDataReader ExtendedProperties => GetRowset("ExtendedProperties");
        public DbDataReader ObjectsBodies => GetRowset("AllBodies", "Bodies");
        public DbDataReader EncryptedObjectsBodies => GetRowset("BodiesEncrypted");
        public DbDataReader EncryptedObjects => GetRowset("AllEncryptedObjects", "EncryptedObjects");
        public DbDataReader RoleMembers => GetRowset("RoleMembers");
        public DbDataReader Parameters => GetRowset("AllParameters");
        public DbDataReader CheckConstraints => GetRowset("CheckConstraints");
        public DbDataReader DefaultConstraints => GetRowset("DefaultConstraints");
        public DbDataReader Indexes => GetRowset("Indexes");
        public DbDataReader IndexesKeys => GetRowset("IndexKeys");
        public DbDataReader References => GetRowset("ForeignKeysWithColumnNames");
        public DbDataReader Schemas => GetRowset("Schemas");
        public DbDataReader Assemblies => GetRowset("Assemblies");
        public DbDataReader AssembliesFiles => GetRowset("AssemblyFiles");
        public DbDataReader XmlSchemaCollections => GetRowset("XmlSchemaCollections");
        public DbDataReader Synonyms => GetRowset("Synonyms");
        public DbDataReader FullTextCatalogs => GetRowset("FulltextCatalogs");
        public DbDataReader PartitionFunctions => GetRowset("PartitionFunctions");
        public DbDataReader PartitionFunctionsValues => GetRowset("PartitionFunctionsValues");
        public DbDataReader DdlTriggers => GetRowset("DdlTriggers");
        public DbDataReader TriggersEvents => GetRowset("TriggersEvents");
        public DbDataReader MessageTypes => GetRowset("MessageTypes");
        public DbDataReader Credentials => GetRowset("Credentials");
        public DbDataReader Contracts => GetRowset("Contracts");
        public DbDataReader ContractsMessageUsages => GetRowset("ContractMessageUsages");
        public DbDataReader EventNotifications => GetRowset("EventNotifications");
        public DbDataReader EventTypesForNotifications => GetRowset("EventTypesForNotifications");
        public DbDataReader Services => GetRowset("Services");
        public DbDataReader ServicesContractUsages => GetRowset("ServiceContractUsages");
        public DbDataReader RemoteServiceBindings => GetRowset("RemoteServiceBindings");
        public DbDataReader Certificates => GetRowset("Certificates");
        public DbDataReader AsymmetricKeys => GetRowset("AsymmetricKeys");
        public DbDataReader SymmetricKeys => GetRowset("SymmetricKeys");
        public DbDataReader Queues => GetRowset("Queues");
        public DbDataReader Routes => GetRowset("Routes");
        public DbDataReader DataSpaces => GetRowset("DataSpaces");
        public DbDataReader PartitionsSchemas => GetRowset("PartitionSchemas");
        public DbDataReader NumberedProcedures => GetRowset("NumberedProcedures");
        public DbDataReader XmlIndexes => GetRowset("XmlIndex", "LightXmlIndexes");
        public DbDataReader FullTextIndexes => GetRowset("FulltextIndexes");
        public DbDataReader FullTextIndexesColumns => GetRowset("FulltextIndexColumns");
        public DbDataReader PartitionColumns => GetRowset("PartitionColumns");
        public DbDataReader ForeignKeysColumns => GetRowset("ForeignKeysWithColumnNames");
        public DbDataReader AssemblyModules => GetRowset("AssemblyModules");
        public DbDataReader Partitions => GetRowset("Partitions");
        public DbDataReader FunctionOrderColumns => GetRowset("FunctionOrderColumn");
        public DbDataReader FulltextStopList => GetRowset("FulltextStopLists");
        public DbDataReader FulltextStopWords => GetRowset("FulltextStopWords");
        public DbDataReader CDCTables => GetRowset("CDCTables");
        public DbDataReader CDCColumns => GetRowset("CDCColumns");
        public DbDataReader Sequences => GetRowset("Sequences");
        public DbDataReader SearchPropertyLists => GetRowset("SearchPropertyList");
        public DbDataReader SearchProperties => GetRowset("SearchProperties");
        public DbDataReader FileTablesList => GetRowset("FileTablesList");
        public DbDataReader MemoryOptimizedTablesList => GetRowset("MemoryOptimizedTablesList");
        public DbDataReader ExternalDataSources => GetRowset("ExternalDataSources");
        public DbDataReader ExternalFileFormats => GetRowset("ExternalFileFormats");
        public DbDataReader SecurityPolicies => GetRowset("SecurityPolicy");
        public DbDataReader SecurityPolicyPredicates => GetRowset("SecurityPolicyPredicate");
        public DbDataReader ExternalResourcePools => GetRowset("ExternalResourcePool");
        public DbDataReader ExternalResourcePoolAffinities => GetRowset("ExternalResourcePoolAffinity");
        public DbDataReader DatabaseScopedCredentials => GetRowset("DatabaseScopedCredential");
        public DbDataReader XmlIndexNamespaces => GetRowset("XmlIndexNamespace");
        public DbDataReader XmlIndexPaths => GetRowset("XmlIndexPath");

        public IScriptFormatProvider FormatProvider { get; set; }

        public bool IsSql70 => m_serverVersion == 7;
        public bool IsSql2000 => m_serverVersion == 8;
        public bool IsSql2005 => m_serverVersion == 9;
        public bool IsSql2008 => m_serverVersion == 10;
        public bool IsSql2012 => m_serverVersion == 11;

        public bool UseDecrypt { get; set; }
        public bool UseDecrypt2005 { get; set; }

        public int DbVersion => m_serverVersion * 10;
        public int ServerVersion => m_serverVersion * 10;
        public string ServerName => m_description == null ? m_connection.DataSource : m_description.ServerName;
        public string ServerCase => string.Empty;
        public string DbName => m_connection.Database;
        public string CurrentUser => m_currentUser;
        public bool IsDbo => m_isDbo;
        public Guid DbGuid => Guid.Empty;
        public Decryptor Decryptor => m_decryptor;
        public DbDescription Description => m_description;
        public DbDescription[] Databases => m_description == null ? new DbDescription[0] : new[] { m_description };

        public void PostProcess(IScripting scripting)
        {
        }

        public void PostProcessMetadata(IScripting scripting)
        {
        }
    }
}
