using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The object store of Scripting: the collections filled by the metadata loader, the lookups by
    /// id and name, and the start of a load from a connection, a snapshot or a metadata source.
    /// </summary>
    public partial class Scripting
    {
        private const int MSSQLAZURE11_VERSION = (int)ScriptCompatibilityLevel.SqlAzure;
        private static string s_tempDir;

        private readonly object m_loadingLock = new object();
        private readonly List<string> m_errors = new List<string>();
        private IScriptFormatProvider m_formatProvider = new ScriptFormatProvider();
        private DbDescription m_description = new DbDescription();
        private DbDescription[] m_databases = new DbDescription[0];
        private MetadataLoader m_loader;
        private IMetadataSource m_metadataSource;
        private bool m_useDecry;
        private bool m_useDecry2005;
        private bool m_fullLoadingMode = true;

        private readonly SqlObjectsCollection tables = new SqlObjectsCollection("Tables");
        private readonly SqlObjectsCollection tableTypeObjects = new SqlObjectsCollection("TableTypes");
        private readonly SqlObjectsCollection sequences = new SqlObjectsCollection("Sequences");
        private readonly SqlObjectsCollection procedures = new SqlObjectsCollection("Procedures");
        private readonly SqlObjectsCollection views = new SqlObjectsCollection("Views");
        private readonly SqlObjectsCollection functions = new SqlObjectsCollection("Functions");
        private readonly SqlObjectsCollection triggers = new SqlObjectsCollection("Triggers");
        private readonly SqlObjectsCollection rules = new SqlObjectsCollection("Rules");
        private readonly SqlObjectsCollection defaults = new SqlObjectsCollection("Defaults");
        private readonly SqlObjectsCollection roles = new SqlObjectsCollection("Roles");
        private readonly SqlObjectsCollection users = new SqlObjectsCollection("Users");
        private readonly SqlObjectsCollection dataTypes = new SqlObjectsCollection("DataTypes");
        private readonly SqlObjectsCollection schemas = new SqlObjectsCollection("Schemas");
        private readonly SqlObjectsCollection exProperties = new SqlObjectsCollection("ExProperties");
        private readonly SqlObjectsCollection assemblies = new SqlObjectsCollection("Assemblies");
        private readonly SqlObjectsCollection fulltextCatalogs = new SqlObjectsCollection("FulltextCatalogs");
        private readonly SqlObjectsCollection xmlSchemaCollections = new SqlObjectsCollection("XmlSchemaCollections");
        private readonly SqlObjectsCollection synonyms = new SqlObjectsCollection("Synonyms");
        private readonly SqlObjectsCollection partitionFunctions = new SqlObjectsCollection("PartitionFunctions");
        private readonly SqlObjectsCollection partitionSchemes = new SqlObjectsCollection("PartitionSchemes");
        private readonly SqlObjectsCollection ddlTriggers = new SqlObjectsCollection("DDLTriggers");
        private readonly SqlObjectsCollection messageTypes = new SqlObjectsCollection("MessageTypes");
        private readonly SqlObjectsCollection certificates = new SqlObjectsCollection("Certificates");
        private readonly SqlObjectsCollection symmetricKeys = new SqlObjectsCollection("SymmetricKeys");
        private readonly SqlObjectsCollection asymmetricKeys = new SqlObjectsCollection("AsymmetricKeys");
        private readonly SqlObjectsCollection permissions = new SqlObjectsCollection("Permissions");
        private readonly SqlObjectsCollection contracts = new SqlObjectsCollection("Contracts");
        private readonly SqlObjectsCollection credentials = new SqlObjectsCollection("Credentials");
        private readonly SqlObjectsCollection securityPolicies = new SqlObjectsCollection("SecurityPolicies");
        private readonly SqlObjectsCollection externalResourcePools = new SqlObjectsCollection("ExternalResourcePools");
        private readonly SqlObjectsCollection databaseScopedCredentials = new SqlObjectsCollection("DatabaseScopedCredentials");
        private readonly SqlObjectsCollection eventNotifications = new SqlObjectsCollection("EventNotifications");
        private readonly SqlObjectsCollection queues = new SqlObjectsCollection("Queues");
        private readonly SqlObjectsCollection routes = new SqlObjectsCollection("Routes");
        private readonly SqlObjectsCollection services = new SqlObjectsCollection("Services");
        private readonly SqlObjectsCollection remoteServiceBindings = new SqlObjectsCollection("RemoteServiceBindings");
        private readonly SqlObjectsCollection fulltextStopLists = new SqlObjectsCollection("FulltextStopLists");
        private readonly SqlObjectsCollection searchPropertyLists = new SqlObjectsCollection("SearchPropertyLists");
        private readonly SqlObjectsCollection externalDataSources = new SqlObjectsCollection("ExternalDataSources");
        private readonly SqlObjectsCollection externalFileFormats = new SqlObjectsCollection("ExternalFileFormats");
        private readonly SqlObjectsCollection alerts = new ServerScripting.AlertCollection();
        private readonly SqlObjectsCollection jobs = new ServerScripting.JobCollection();
        private readonly SqlObjectsCollection jobHistories = new ServerScripting.JobHistoryCollection();
        private readonly SqlObjectsCollection serverRoles = new SqlObjectsCollection("ServerRoles");
        private readonly SqlObjectsCollection operators = new ServerScripting.OperatorCollection();
        private readonly SqlObjectsCollection backupDevices = new ServerScripting.BackupDeviceCollection();
        private readonly SqlObjectsCollection linkedServers = new ServerScripting.LinkedServerCollection();
        private readonly SqlObjectsCollection logins = new ServerScripting.LoginCollection();
        internal readonly SqlObjectsCollection objects = new SqlObjectsCollection("Objects");
        private readonly SqlObjectsCollection objectsExcludedFromScript = new SqlObjectsCollection("ObjectsExcludedFromScript");
        private readonly ObjectsCollection filegroups = new ObjectsCollection("FileGroups");
        private readonly ObjectsCollection files = new ObjectsCollection("Files");
        internal readonly ObjectsCollection topObjects = new ObjectsCollection("TopObjects");
        private readonly ObjectsCollection systemObjects = new ObjectsCollection("SystemObjects");
        private readonly ObjectsCollection schemasById = new ObjectsCollection("Schemas");
        private readonly ObjectsCollection rowSubObjects = new ObjectsCollection("RowSubObjects");
        internal readonly SqlObjectsByIdCollection objectsById = new SqlObjectsByIdCollection();
        internal readonly ObjectsCollection members = new ObjectsCollection("Members");
        internal readonly ObjectsCollection types = new ObjectsCollection("Types");
        internal readonly SqlObjClass[] encryptedObjectTypes = { SqlObjClass.Procedure, SqlObjClass.Function, SqlObjClass.View, SqlObjClass.Trigger, SqlObjClass.DDLTrigger };
        private readonly ObjectsCollection externalDataSourcesById = new ObjectsCollection("ExternalDataSources");
        private readonly ObjectsCollection externalFileFormatsById = new ObjectsCollection("ExternalFileFormats");
        private Dictionary<SqlObjClass, ObjectsCollection> m_collectionsByObjectClass;

        public event OnCheckCancel OnCheckCancel;
        public event OnInitProgress OnInitProgress;
        public event OnIncrementProgress OnIncrementProgress;

        public Dictionary<SqlObjClass, ObjectsCollection> CollectionsByObjectClass
        {
            get
            {
                if (m_collectionsByObjectClass == null)
                {
                    m_collectionsByObjectClass = new Dictionary<SqlObjClass, ObjectsCollection>
                    {
                        { SqlObjClass.Table, tables },
                        { SqlObjClass.Sequence, sequences },
                        { SqlObjClass.Procedure, procedures },
                        { SqlObjClass.View, views },
                        { SqlObjClass.Function, functions },
                        { SqlObjClass.Trigger, triggers },
                        { SqlObjClass.Rule, rules },
                        { SqlObjClass.Default, defaults },
                        { SqlObjClass.Role, roles },
                        { SqlObjClass.AppRole, roles },
                        { SqlObjClass.User, users },
                        { SqlObjClass.DataType, dataTypes },
                        { SqlObjClass.Schema, schemas },
                        { SqlObjClass.Assembly, assemblies },
                        { SqlObjClass.FulltextCatalog, fulltextCatalogs },
                        { SqlObjClass.XmlSchemaCollection, xmlSchemaCollections },
                        { SqlObjClass.Synonym, synonyms },
                        { SqlObjClass.PartitionFunction, partitionFunctions },
                        { SqlObjClass.PartitionScheme, partitionSchemes },
                        { SqlObjClass.DDLTrigger, ddlTriggers },
                        { SqlObjClass.MessageType, messageTypes },
                        { SqlObjClass.Certificate, certificates },
                        { SqlObjClass.SymmetricKey, symmetricKeys },
                        { SqlObjClass.AsymmetricKey, asymmetricKeys },
                        { SqlObjClass.Contract, contracts },
                        { SqlObjClass.Credential, credentials },
                        { SqlObjClass.EventNotification, eventNotifications },
                        { SqlObjClass.Queue, queues },
                        { SqlObjClass.Route, routes },
                        { SqlObjClass.Service, services },
                        { SqlObjClass.RemoteServiceBinding, remoteServiceBindings },
                        { SqlObjClass.FulltextStopList, fulltextStopLists },
                        { SqlObjClass.SearchPropertyList, searchPropertyLists },
                        { SqlObjClass.ExternalDataSource, externalDataSources },
                        { SqlObjClass.ExternalFileFormat, externalFileFormats },
                    };
                }
                return m_collectionsByObjectClass;
            }
        }

        internal ObjectsCollection filegroupsById => filegroups;

        public IScriptFormatProvider FormatProvider
        {
            get { return m_formatProvider; }
            set { m_formatProvider = value; }
        }

        public DbDescription Description => m_description;
        public DbDescription[] Databases => m_databases;
        public IEnumerable<string> Errors => m_errors;
        public bool FullLoadingMode => m_fullLoadingMode;
        public IObjectsCollection ObjectsExcludedFromScript => objectsExcludedFromScript;

        public bool UseDecry
        {
            get { return m_useDecry; }
            set { m_useDecry = value; }
        }

        public bool UseDecry2005
        {
            get { return m_useDecry2005; }
            set { m_useDecry2005 = value; }
        }

        public bool Init(SqlConnection connection)
        {
            return Init(new SqlMetadataSource(connection));
        }

        /// <summary>
        /// Reading a snapshot file needs the snapshot reader of Scripting, which this build does
        /// not hold.
        /// </summary>
        public bool Init(string snapshotFileName)
        {
            throw new NotSupportedException("Loading the snapshot file " + snapshotFileName + " is not supported by this build.");
        }

        public bool Init(IMetadataSource metadataSource)
        {
            Free();
            if (m_metadataSource != null)
            {
                m_metadataSource.OnCheckCancel -= CheckCancel;
                m_metadataSource.CloseConnection();
            }
            m_metadataSource = metadataSource;
            m_metadataSource.FormatProvider = m_formatProvider;
            m_metadataSource.UseDecrypt = m_useDecry;
            m_metadataSource.UseDecrypt2005 = m_useDecry2005;
            m_metadataSource.OnCheckCancel += CheckCancel;
            if (!m_metadataSource.TryConnect())
                return false;
            if (m_metadataSource.Description != null)
                m_description = m_metadataSource.Description;
            m_loader = new MetadataLoader(this, m_metadataSource);
            return true;
        }

        public void LoadDatabasesDescription()
        {
            if (m_metadataSource != null && m_metadataSource.Databases != null)
                m_databases = m_metadataSource.Databases;
        }

        public void Free()
        {
            foreach (ObjectsCollection collection in CollectionsByObjectClass.Values)
                collection.Clear();
            foreach (ObjectsCollection collection in new ObjectsCollection[] { tableTypeObjects, exProperties, permissions, securityPolicies,
                externalResourcePools, databaseScopedCredentials, alerts, jobs, jobHistories, serverRoles, operators, backupDevices,
                linkedServers, logins, objects, objectsExcludedFromScript, filegroups, files, topObjects, systemObjects, schemasById,
                rowSubObjects, objectsById, members, types, externalDataSourcesById, externalFileFormatsById })
                collection.Clear();
            m_errors.Clear();
        }

        public bool ReloadObjectsList()
        {
            return ReloadObjectsList(SqlObjClass.All);
        }

        public bool ReloadObjectsList(SqlObjClass objectClass)
        {
            m_errors.Clear();
            return m_loader != null && m_loader.ReloadObjectsList(objectClass);
        }

        public bool ReloadObjectsMetadata()
        {
            return ReloadObjectsMetadata(SqlObjClass.All);
        }

        public bool ReloadObjectsMetadata(SqlObjClass objectClass)
        {
            m_errors.Clear();
            return m_loader != null && m_loader.ReloadObjectsMetadata(objectClass);
        }

        internal void ReloadObjectScript(ISqlObject sqlObject)
        {
            if (m_loader != null)
                m_loader.ReloadObjectScript(sqlObject);
        }

        internal void CheckCancel()
        {
            OnCheckCancel?.Invoke();
        }

        internal void InitProgress(string text, int step, int max, bool useLoop)
        {
            OnInitProgress?.Invoke(text, step, max, useLoop);
        }

        internal void IncrementProgress(string text)
        {
            OnIncrementProgress?.Invoke(text);
        }

        internal void AddError(string error)
        {
            m_errors.Add(error);
        }

        public ISqlObject GetObject(SqlObjClass objectClass, int objectId)
        {
            SqlObject obj = GetTopObjectById(objectId) ?? GetMemberById(objectId);
            if (obj == null || (objectClass != SqlObjClass.All && obj.ObjectClass != objectClass))
                return null;
            return obj;
        }

        public ISqlObject GetObject(SqlObjClass objectClass, string objectOwner, string objectName)
        {
            return GetObject(objectClass, objectOwner, objectName, Description.IsCaseInsensitive);
        }

        public ISqlObject GetObject(SqlObjClass objectClass, string objectOwner, string objectName, bool ignoreCase)
        {
            StringComparer comparer = ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            IObjectsCollection collection = GetCollectionByObjectClass(objectClass) ?? Objects;
            bool checkOwner = !string.IsNullOrEmpty(objectOwner) && ObjectTypeHasSchema(objectClass);
            foreach (SqlObject obj in collection)
            {
                if (objectClass != SqlObjClass.All && obj.ObjectClass != objectClass)
                    continue;
                if (!comparer.Equals(obj.Name, objectName))
                    continue;
                if (checkOwner && !comparer.Equals(GetSchemaOwnerName(obj), objectOwner))
                    continue;
                return obj;
            }
            return null;
        }

        public ISqlObject GetObject(SqlObjClass objectClass, string objectName, bool ignoreCase)
        {
            return GetObject(objectClass, null, objectName, ignoreCase);
        }

        public ISql2005SchemaScopedObject GetSchemaScopedObject(SqlObjClass objectClass, string objectSchema, string objectName)
        {
            return GetObject(objectClass, objectSchema, objectName) as ISql2005SchemaScopedObject;
        }

        public SqlObject GetTopObjectById(Int32 id)
        {
            return topObjects[id] as SqlObject;
        }

        public SqlObject GetMemberById(Int32 id)
        {
            SqlObject top = GetTopObjectById(id) ?? members[id] as SqlObject;
            if (top != null)
                return top;
            foreach (SqlObject obj in objectsById)
                if (obj.Id == id)
                    return obj;
            return schemasById[id] as SqlObject;
        }

        /// <summary>
        /// The table or view that holds the trigger, index or key with this id.
        /// </summary>
        public SqlObject GetParentObjectBySubObjectId(Int32 id)
        {
            SqlTrigger trigger = GetMemberById(id) as SqlTrigger;
            if (trigger != null)
                return trigger.Parent ?? GetTopObjectById(trigger.ParentId);
            foreach (SqlObject obj in topObjects)
            {
                IIndexedObject indexed = obj as IIndexedObject;
                if (indexed != null && indexed.GetIndexedMemberById(id) != null)
                    return obj;
            }
            return null;
        }

        public static bool IsAzureCompatible(ScriptCompatibilityLevel compatibility)
        {
            return compatibility < ScriptCompatibilityLevel.None;
        }

        public static bool IsAzure12Compatible(ScriptCompatibilityLevel compatibility)
        {
            return compatibility <= ScriptCompatibilityLevel.SqlAzureV12;
        }

        /// <summary>
        /// The id of the file group with this name; a file group read from a snapshot by name only
        /// is added with the next free negative id.
        /// </summary>
        internal int AddFileGroupIfNotExists(string name, ScriptCompatibilityLevel compatibility)
        {
            int freeId = -1;
            foreach (SqlFileGroup fileGroup in filegroups)
            {
                if (string.Equals(fileGroup.Name, name, StringComparison.Ordinal))
                    return fileGroup.Id;
                if (fileGroup.Id <= freeId)
                    freeId = fileGroup.Id - 1;
            }
            SqlFileGroup added = compatibility >= ScriptCompatibilityLevel.Sql2005 ? new Sql2005FileGroup() : new SqlFileGroup();
            added.Name = name;
            added.Id = freeId;
            added.Formater = m_formatProvider;
            filegroups[added.Id] = added;
            return added.Id;
        }

        internal void RemoveObjFromCollections(ISqlObject obj)
        {
            SqlObject sqlObject = obj as SqlObject;
            if (sqlObject == null)
                return;
            IObjectsCollection collection = GetCollectionByObjectClass(sqlObject.ObjectClass);
            SqlObjectsCollection sqlCollection = collection as SqlObjectsCollection;
            if (sqlCollection != null)
                sqlCollection.Remove(sqlObject);
            tableTypeObjects.Remove(sqlObject);
            objects.Remove(sqlObject);
            topObjects.Remove(sqlObject.Id);
            objectsById.Remove(sqlObject);
        }

        /// <summary>
        /// The sys.objects type codes of the object classes that the options load, at the given
        /// compatibility level.
        /// </summary>
        public static SqlObjectsFilter GetObjectsFilter(IScriptFormatProvider formatProvider, ScriptCompatibilityLevel compatibility, bool includeTableTypes)
        {
            SqlObjectsFilter filter = new SqlObjectsFilter();
            bool is2005 = compatibility >= ScriptCompatibilityLevel.Sql2005 || IsAzureCompatible(compatibility);
            LoadOption load = formatProvider.Options.Load;
            if (IsLoaded(load, SqlObjClass.Table))
                filter.Add("U");
            if (IsLoaded(load, SqlObjClass.View))
                filter.Add("V");
            if (IsLoaded(load, SqlObjClass.Procedure))
                filter.Add(is2005 ? new[] { "P", "X", "PC" } : new[] { "P", "X" });
            if (IsLoaded(load, SqlObjClass.Function))
                filter.Add(is2005 ? new[] { "FN", "IF", "TF", "FS", "FT", "AF" } : new[] { "FN", "IF", "TF" });
            if (IsLoaded(load, SqlObjClass.Trigger))
                filter.Add(is2005 ? new[] { "TR", "TA" } : new[] { "TR" });
            if (IsLoaded(load, SqlObjClass.Default))
                filter.Add("D");
            if (IsLoaded(load, SqlObjClass.Rule))
                filter.Add("R");
            if (is2005 && IsLoaded(load, SqlObjClass.Synonym))
                filter.Add("SN");
            if (is2005 && IsLoaded(load, SqlObjClass.Queue))
                filter.Add("SQ");
            if ((compatibility >= ScriptCompatibilityLevel.Sql2012 || IsAzureCompatible(compatibility)) && IsLoaded(load, SqlObjClass.Sequence))
                filter.Add("SO");
            if (includeTableTypes && (compatibility >= ScriptCompatibilityLevel.Sql2008R2 || IsAzureCompatible(compatibility)))
                filter.Add("TT");
            return filter;
        }

        private static bool IsLoaded(LoadOption load, SqlObjClass objectClass)
        {
            return load != null && load[objectClass];
        }

        internal SqlObjectsFilter GetObjectsFilter()
        {
            return GetObjectsFilter(FormatProvider, FormatProvider.Options.ScriptCompatibility, true);
        }

        public SqlObject GetSystemObjectById(Int32 id)
        {
            return systemObjects[id] as SqlObject;
        }

        internal void AddSystemObjects(ISqlObject obj)
        {
            if (obj != null)
                systemObjects[obj.Id] = obj;
        }

        internal void AddRowSubObject(SqlRowSubObject subObject)
        {
            rowSubObjects[subObject.Id] = subObject;
        }

        internal SqlRowSubObject GetRowSubObject(int id)
        {
            return rowSubObjects[id] as SqlRowSubObject;
        }

        internal void RemoveRowSubObjects()
        {
            rowSubObjects.Clear();
        }

        internal void RemoveRowSubObjects(int parentId)
        {
            List<int> ids = new List<int>();
            foreach (SqlRowSubObject subObject in rowSubObjects)
                if (subObject.Parent != null && subObject.Parent.Id == parentId)
                    ids.Add(subObject.Id);
            foreach (int id in ids)
                rowSubObjects.Remove(id);
        }

        internal void AddFilegroup(SqlFileGroup fileGroup)
        {
            filegroups[fileGroup.Id] = fileGroup;
            objectsById.Add(fileGroup);
            Sql2005DataSpace dataSpace = fileGroup as Sql2005DataSpace;
            if (dataSpace != null && fileGroup.ObjectClass == SqlObjClass.PartitionScheme)
                AddPartitionScheme(dataSpace);
        }

        internal void AddFile(SqlFile file)
        {
            files[file.Id] = file;
        }

        internal SqlFileGroup GetFileGroupById(int id)
        {
            return filegroups[id] as SqlFileGroup;
        }

        internal string GetFileGroupNameById(int id)
        {
            SqlFileGroup fileGroup = GetFileGroupById(id);
            return fileGroup == null ? string.Empty : fileGroup.Name;
        }

        internal Sql2016ExternalDataSource GetExternalDataSourceById(int id)
        {
            return externalDataSourcesById[id] as Sql2016ExternalDataSource;
        }

        internal Sql2016ExternalFileFormat GetExternalFileFormatById(int id)
        {
            return externalFileFormatsById[id] as Sql2016ExternalFileFormat;
        }

        internal void BindTypeTableObjects()
        {
            foreach (SqlObject obj in dataTypes)
            {
                Sql2008Type type = obj as Sql2008Type;
                if (type == null || type.TypeTableObjectId < 0)
                    continue;
                Sql2008TableTypeObject table = GetTopObjectById(type.TypeTableObjectId) as Sql2008TableTypeObject;
                if (table != null)
                    type.TableTypeObject = table;
            }
        }

        public SqlObjectType GetObjectType(string owner, string name)
        {
            if (IsSystemObject(owner, name))
                return SqlObjectType.SystemObject;
            if (IsUserObject(owner, name))
                return SqlObjectType.UserObject;
            return SqlObjectType.Undefined;
        }

        public bool IsSystemObject(string owner, string name)
        {
            StringComparer comparer = Description.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            foreach (SqlObject obj in systemObjects.AsICollection)
            {
                if (comparer.Equals(obj.Name, name) && (string.IsNullOrEmpty(owner) || comparer.Equals(GetSchemaOwnerName(obj), owner)))
                    return true;
            }
            return false;
        }

        public bool IsUserObject(string owner, string name)
        {
            return GetObject(SqlObjClass.All, owner, name) != null;
        }

        public bool IsSystemObject(SqlObjClass objectClass, string name)
        {
            StringComparer comparer = Description.IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            foreach (SqlObject obj in systemObjects.AsICollection)
            {
                if (obj.ObjectClass == objectClass && comparer.Equals(obj.Name, name))
                    return true;
            }
            return false;
        }

        public ISqlObject[] GetObjectsExcludedFromScript()
        {
            List<ISqlObject> result = new List<ISqlObject>();
            foreach (ISqlObject obj in objectsExcludedFromScript)
                result.Add(obj);
            return result.ToArray();
        }

        public string[] GetUsersListFromSnapshot(Stream stream)
        {
            List<string> result = new List<string>();
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(stream);
            System.Xml.XmlNodeList nodes = document.SelectNodes("//Users/*");
            if (nodes != null)
            {
                foreach (System.Xml.XmlNode node in nodes)
                {
                    System.Xml.XmlAttribute name = node.Attributes?["Name"];
                    if (name != null)
                        result.Add(name.Value);
                }
            }
            return result.ToArray();
        }

        public string GetDisableDDLTriggersScript()
        {
            return GetDDLTriggersStateScript("DISABLE");
        }

        public string GetEnableDDLTriggersScript()
        {
            return GetDDLTriggersStateScript("ENABLE");
        }

        private string GetDDLTriggersStateScript(string state)
        {
            StringBuilder builder = new StringBuilder();
            foreach (Sql2005DDLTrigger trigger in ddlTriggers)
            {
                if (trigger.IsDisabled)
                    continue;
                builder.AppendFormat("{0} TRIGGER {1} ON DATABASE{2}", state, trigger.QualifiedName, FormatProvider.Go);
            }
            return builder.ToString();
        }

        public void MakeObjectScriptToFile(SqlObjClass objectClass, string objectOwner, string objectName, string destinationPath, bool reloadSingleScript = true)
        {
            ISqlObject obj = GetObject(objectClass, objectOwner, objectName);
            if (obj == null)
                return;
            if (reloadSingleScript)
                ReloadObjectScript(obj);
            string fileName = SqlObjNameHelper.GetObjectFilePath(destinationPath, obj);
            string directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            Script(objectClass, ObjectTypeHasSchema(objectClass) ? objectOwner : string.Empty, objectName, fileName);
        }
    }
}
