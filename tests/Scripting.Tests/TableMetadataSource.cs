using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using SelsaRen.Common.Decry;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;

namespace Scripting.Tests
{
    /// <summary>
    /// A metadata source whose rowsets are tables filled by the test; a rowset the test did not
    /// fill is empty.
    /// </summary>
    internal class TableMetadataSource : IMetadataSource
    {
        private readonly Dictionary<string, DataTable> m_rowsets = new Dictionary<string, DataTable>();
        private readonly int m_serverVersion;

        internal TableMetadataSource(int serverVersion)
        {
            m_serverVersion = serverVersion;
        }

        internal DataTable AddRowset(string name, params string[] columns)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
            {
                string[] parts = column.Split(':');
                table.Columns.Add(parts[0], parts[1] == "int" ? typeof(int) : parts[1] == "bool" ? typeof(bool) : parts[1] == "byte" ? typeof(byte) : parts[1] == "short" ? typeof(short) : typeof(string));
            }
            m_rowsets[name] = table;
            return table;
        }

        private DbDataReader Rows(string name)
        {
            DataTable table;
            return (m_rowsets.TryGetValue(name, out table) ? table : new DataTable(name)).CreateDataReader();
        }

        public event OnCheckCancel OnCheckCancel;
        public bool TryConnect() { return true; }
        public void CloseConnection() { }
        public void FillDataTables() { }
        public void FillObjectsList() { }
        public void FillMetadata() { }
        public ISqlObject[] ObjectsFilter { get; set; }
        public SqlObjClass ObjectClassFilter { get; set; }
        public bool IsOffline => true;
        public DbDataReader DatabaseInfo => Rows("DatabaseInfo");
        public DbDataReader Objects => Rows("Objects");
        public DbDataReader ObjectsMetadata => Rows("ObjectsMetadata");
        public DbDataReader Users => Rows("Users");
        public DbDataReader Types => Rows("Types");
        public DbDataReader Files => Rows("Files");
        public DbDataReader Filegroups => Rows("Filegroups");
        public DbDataReader Tables => Rows("Tables");
        public DbDataReader Views => Rows("Views");
        public DbDataReader TablesColumns => Rows("TablesColumns");
        public DbDataReader Triggers => Rows("Triggers");
        public DbDataReader Statistics => Rows("Statistics");
        public DbDataReader Permissions => Rows("Permissions");
        public DbDataReader Subobjects => Rows("Subobjects");
        public DbDataReader ExtendedProperties => Rows("ExtendedProperties");
        public DbDataReader ObjectsBodies => Rows("ObjectsBodies");
        public DbDataReader EncryptedObjectsBodies => Rows("EncryptedObjectsBodies");
        public DbDataReader EncryptedObjects => Rows("EncryptedObjects");
        public DbDataReader RoleMembers => Rows("RoleMembers");
        public DbDataReader Parameters => Rows("Parameters");
        public DbDataReader CheckConstraints => Rows("CheckConstraints");
        public DbDataReader DefaultConstraints => Rows("DefaultConstraints");
        public DbDataReader Indexes => Rows("Indexes");
        public DbDataReader IndexesKeys => Rows("IndexesKeys");
        public DbDataReader References => Rows("References");
        public DbDataReader Schemas => Rows("Schemas");
        public DbDataReader Assemblies => Rows("Assemblies");
        public DbDataReader AssembliesFiles => Rows("AssembliesFiles");
        public DbDataReader XmlSchemaCollections => Rows("XmlSchemaCollections");
        public DbDataReader Synonyms => Rows("Synonyms");
        public DbDataReader FullTextCatalogs => Rows("FullTextCatalogs");
        public DbDataReader PartitionFunctions => Rows("PartitionFunctions");
        public DbDataReader PartitionFunctionsValues => Rows("PartitionFunctionsValues");
        public DbDataReader DdlTriggers => Rows("DdlTriggers");
        public DbDataReader TriggersEvents => Rows("TriggersEvents");
        public DbDataReader MessageTypes => Rows("MessageTypes");
        public DbDataReader Credentials => Rows("Credentials");
        public DbDataReader Contracts => Rows("Contracts");
        public DbDataReader ContractsMessageUsages => Rows("ContractsMessageUsages");
        public DbDataReader EventNotifications => Rows("EventNotifications");
        public DbDataReader EventTypesForNotifications => Rows("EventTypesForNotifications");
        public DbDataReader Services => Rows("Services");
        public DbDataReader ServicesContractUsages => Rows("ServicesContractUsages");
        public DbDataReader RemoteServiceBindings => Rows("RemoteServiceBindings");
        public DbDataReader Certificates => Rows("Certificates");
        public DbDataReader AsymmetricKeys => Rows("AsymmetricKeys");
        public DbDataReader SymmetricKeys => Rows("SymmetricKeys");
        public DbDataReader Queues => Rows("Queues");
        public DbDataReader Routes => Rows("Routes");
        public DbDataReader DataSpaces => Rows("DataSpaces");
        public DbDataReader PartitionsSchemas => Rows("PartitionsSchemas");
        public DbDataReader NumberedProcedures => Rows("NumberedProcedures");
        public DbDataReader XmlIndexes => Rows("XmlIndexes");
        public DbDataReader FullTextIndexes => Rows("FullTextIndexes");
        public DbDataReader FullTextIndexesColumns => Rows("FullTextIndexesColumns");
        public DbDataReader PartitionColumns => Rows("PartitionColumns");
        public DbDataReader ForeignKeysColumns => Rows("ForeignKeysColumns");
        public DbDataReader AssemblyModules => Rows("AssemblyModules");
        public DbDataReader Partitions => Rows("Partitions");
        public DbDataReader FunctionOrderColumns => Rows("FunctionOrderColumns");
        public DbDataReader FulltextStopList => Rows("FulltextStopList");
        public DbDataReader FulltextStopWords => Rows("FulltextStopWords");
        public DbDataReader CDCTables => Rows("CDCTables");
        public DbDataReader CDCColumns => Rows("CDCColumns");
        public DbDataReader Sequences => Rows("Sequences");
        public DbDataReader SearchPropertyLists => Rows("SearchPropertyLists");
        public DbDataReader SearchProperties => Rows("SearchProperties");
        public DbDataReader FileTablesList => Rows("FileTablesList");
        public DbDataReader MemoryOptimizedTablesList => Rows("MemoryOptimizedTablesList");
        public DbDataReader ExternalDataSources => Rows("ExternalDataSources");
        public DbDataReader ExternalFileFormats => Rows("ExternalFileFormats");
        public DbDataReader SecurityPolicies => Rows("SecurityPolicies");
        public DbDataReader SecurityPolicyPredicates => Rows("SecurityPolicyPredicates");
        public DbDataReader ExternalResourcePools => Rows("ExternalResourcePools");
        public DbDataReader ExternalResourcePoolAffinities => Rows("ExternalResourcePoolAffinities");
        public DbDataReader DatabaseScopedCredentials => Rows("DatabaseScopedCredentials");
        public DbDataReader XmlIndexNamespaces => Rows("XmlIndexNamespaces");
        public DbDataReader XmlIndexPaths => Rows("XmlIndexPaths");
        public IScriptFormatProvider FormatProvider { get; set; }
        public bool IsSql70 => m_serverVersion == 70;
        public bool IsSql2000 => m_serverVersion == 80;
        public bool IsSql2005 => m_serverVersion == 90;
        public bool IsSql2008 => m_serverVersion == 100;
        public bool IsSql2012 => m_serverVersion == 110;
        public bool UseDecrypt { get; set; }
        public bool UseDecrypt2005 { get; set; }
        public int DbVersion => m_serverVersion;
        public int ServerVersion => m_serverVersion;
        public string ServerName => "test";
        public string ServerCase => string.Empty;
        public string DbName => "Sales";
        public string CurrentUser => "dbo";
        public bool IsDbo => true;
        public Guid DbGuid => Guid.Empty;
        public Decryptor Decryptor => null;
        public DbDescription Description { get; } = new DbDescription { Name = "Sales" };
        public DbDescription[] Databases => new[] { Description };
        public void PostProcess(IScripting scripting) { }
        public void PostProcessMetadata(IScripting scripting) { }
    }
}
