/*
 * Serves the metadata of one database from a snapshot file, for document generation without a live
 * server. The constructor stores the container and snapshot info, then Initialize opens
 * Info.FilePath and loads it into a Scripting instance that every later read goes through.
 * Collection properties copy Scripting's collections into lists on first read and keep them in the
 * matching properties ending in 1. Lookup methods build id, name, schema, owner and permission
 * dictionaries on their first call and reuse them. Optional dependency parsing is set up by
 * InitializeScriptingAndDependenciesForDatabase, read by GetDependency2Object and released by
 * FinalizeScriptingAndDependenciesForDatabase. Sizes, statistics and other server-only figures
 * come back as fixed or empty values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// Implementation of IDatabaseDatasource interface for offline database.
    /// This class sets data from snapshot file of specific database.
    /// </summary>
    internal class OfflineDatabaseDataSource : IDatabaseDatasource
    {
        internal SortedDictionary<Pair<int, int>, int> ParametersLength { get; } =
            new SortedDictionary<Pair<int, int>, int>();

        /// <summary>
        /// OfflineDatabaseDataSource constructor
        /// </summary>
        /// <param name="container">database container</param>
        /// <param name="info">database snapshot's general info</param>
        public OfflineDatabaseDataSource(DbSnapshotContainerDataSource container, DbSnapshotInfo info)
        {
            DbSnapshotContainer = container;
            Info = info;

            // Info is assigned above because Initialize reads Info.FilePath; calling Initialize
            // first would dereference an unset Info.
            Initialize();
        }

        /// <summary>
        /// Each public List property whose name ends in 1 is the cache behind the property of the
        /// same name without the suffix; null means not built yet, and the getter fills it on first
        /// read. Setting one back to null makes the next read copy it again from Scripting.
        /// </summary>
        public List<SqlObject> AllUsers1
        {
            get;
            set;
        }

        public List<SqlObject> Assemblies1
        {
            get;
            set;
        }

        /// <summary>
        /// Built by GetAssemblyById on its first call. It uses the indexer, so a later assembly
        /// with the same Id replaces an earlier one instead of throwing.
        /// </summary>
        public Dictionary<int, SqlObject> AssemblyById
        {
            get;
            set;
        }

        public List<SqlObject> AsymmetricKeys1
        {
            get;
            set;
        }

        public List<SqlObject> Certificates1
        {
            get;
            set;
        }

        public List<SqlObject> Contracts1
        {
            get;
            set;
        }

        public List<SqlObject> DataTypes1
        {
            get;
            set;
        }

        /// <summary>
        /// Built by GetDataTypeById on its first call with Dictionary.Add, so two data types
        /// sharing an Id would throw ArgumentException during the build.
        /// </summary>
        public Dictionary<int, SqlObject> DataTypesById
        {
            get;
            set;
        }

        internal DbSnapshotContainerDataSource DbSnapshotContainer
        {
            get;
            set;
        }

        public List<SqlObject> DdlTriggers1
        {
            get;
            set;
        }

        public List<SqlObject> Defaults1
        {
            get;
            set;
        }

        public List<SqlObject> EventNotifications1
        {
            get;
            set;
        }

        public List<SqlObject> FullTextCatalogs1
        {
            get;
            set;
        }

        public List<SqlObject> FullTextStopLists1
        {
            get;
            set;
        }

        public List<SqlObject> Functions1
        {
            get;
            set;
        }

        /// <summary>
        /// Snapshot description passed to the constructor; Initialize opens its FilePath and
        /// SnapshotInfo returns this same instance.
        /// </summary>
        internal DbSnapshotInfo Info
        {
            get;
            set;
        }

        public List<SqlObject> MessageTypes1
        {
            get;
            set;
        }

        /// <summary>
        /// Schema id to the schema-scoped objects it holds, built by GetObjectsBySchemaId on first
        /// use. Schemas with no objects have no entry.
        /// </summary>
        public Dictionary<int, List<SqlObject>> ObjectsBySchemaId
        {
            get;
            set;
        }

        /// <summary>
        /// Owner principal id to the objects it owns, built by GetObjectsByUserId on first use;
        /// objects whose owner cannot be resolved are left out.
        /// </summary>
        public Dictionary<int, List<SqlObject>> ObjectsByUserId
        {
            get;
            set;
        }

        /// <summary>
        /// Parsed objects keyed as server name, database name and object key joined by dots. Null
        /// until InitializeServerParser runs, and set back to null by
        /// FinalizeScriptingAndDependenciesForDatabase.
        /// </summary>
        public SortedDictionary<string, ParsedObject> ParsedObjects
        {
            get;
            set;
        }

        public List<SqlObject> PartitionFunctions1
        {
            get;
            set;
        }

        public List<SqlObject> PartitionSchemes1
        {
            get;
            set;
        }

        /// <summary>
        /// Permission grantee id to the permissions granted to it across all objects, built by
        /// GetOwnerPermissions on first use.
        /// </summary>
        public Dictionary<int, List<SqlPermission>> PermissionsByOwner
        {
            get;
            set;
        }

        public List<SqlObject> Procedures1
        {
            get;
            set;
        }

        public List<SqlObject> Queues1
        {
            get;
            set;
        }

        public List<SqlObject> RemoteServiceBindings1
        {
            get;
            set;
        }

        public List<SqlObject> Roles1
        {
            get;
            set;
        }

        public List<SqlObject> Routes1
        {
            get;
            set;
        }

        public List<SqlObject> Rules1
        {
            get;
            set;
        }

        public List<SqlObject> Schemas1
        {
            get;
            set;
        }

        /// <summary>
        /// Created and loaded by Initialize; every collection, lookup and version property reads
        /// from it, directly or through InternalScripting.
        /// </summary>
        public Scripting.Scripting Scripting
        {
            get;
            set;
        }

        public List<SqlObject> SearchPropertyLists1
        {
            get;
            set;
        }

        public List<SqlObject> Sequences1
        {
            get;
            set;
        }

        /// <summary>
        /// Created by InitializeServerParser and used by GetDependency2Object to resolve
        /// dependencies; FinalizeScriptingAndDependenciesForDatabase sets it to null.
        /// </summary>
        public ServerParser ServerParser
        {
            get;
            set;
        }

        public List<SqlObject> Services1
        {
            get;
            set;
        }

        public DbSnapshotInfo SnapshotInfo
        {
            get { return Info; }
        }

        public List<SqlObject> SymmetricKeys1
        {
            get;
            set;
        }

        public List<SqlObject> Synonyms1
        {
            get;
            set;
        }

        public List<SqlObject> Tables1
        {
            get;
            set;
        }

        public List<SqlObject> Triggers1
        {
            get;
            set;
        }

        /// <summary>
        /// Users and roles merged into one id map by GetUserOrRole(int); users are added first,
        /// then roles.
        /// </summary>
        public Dictionary<int, SqlObject> UserAndRolesById
        {
            get;
            set;
        }

        /// <summary>
        /// Users and roles merged into one name map by GetUserOrRole(string); keys use the default
        /// case-sensitive string comparison.
        /// </summary>
        public Dictionary<string, SqlObject> UserAndRolesByName
        {
            get;
            set;
        }

        public List<SqlObject> Users1
        {
            get;
            set;
        }

        public List<SqlObject> Views1
        {
            get;
            set;
        }

        public List<SqlObject> XmlSchemaCollections1
        {
            get;
            set;
        }

        /// <summary>
        /// Builds its own list from Scripting.Users instead of reusing Users, so AllUsers and Users
        /// are two separate lists with the same items, and changing one does not affect the other.
        /// </summary>
        public List<SqlObject> AllUsers
        {
            get
            {
                if (AllUsers1 == null)
                {
                    AllUsers1 = new List<SqlObject>();
                    foreach (SqlObject item in Scripting.Users)
                    {
                        AllUsers1.Add(item);
                    }
                }

                return AllUsers1;
            }
        }

        /// <summary>
        /// Same pattern as every collection property below: on first read FillCollection copies the
        /// Scripting collection into a new list, and later reads return that cached list, so
        /// callers share and can change it.
        /// </summary>
        public List<SqlObject> Assemblies
        {
            get
            {
                if (Assemblies1 == null)
                {
                    Assemblies1 = FillCollection(Scripting.Assemblies);
                }

                return Assemblies1;
            }
        }

        public List<SqlObject> AsymmetricKeys
        {
            get
            {
                if (AsymmetricKeys1 == null)
                {
                    AsymmetricKeys1 = FillCollection(Scripting.AsymmetricKeys);
                }

                return AsymmetricKeys1;
            }
        }

        public List<SqlObject> Certificates
        {
            get
            {
                if (Certificates1 == null)
                {
                    Certificates1 = FillCollection(Scripting.Certificates);
                }

                return Certificates1;
            }
        }

        public List<SqlObject> Contracts
        {
            get
            {
                if (Contracts1 == null)
                {
                    Contracts1 = FillCollection(Scripting.Contracts);
                }

                return Contracts1;
            }
        }

        /// <summary>
        /// Always reports Offline, letting callers tell this source from a live connection.
        /// </summary>
        public DatabaseSourceType DatabaseType
        {
            get { return DatabaseSourceType.Offline; }
        }

        public int DatabaseVersion
        {
            // Read from the loaded snapshot's Description rather than from Info.DbVersion, so it
            // depends on Initialize having loaded the file.
            get { return InternalScripting.Description.Version; }
        }

        public List<SqlObject> DataTypes
        {
            get
            {
                if (DataTypes1 == null)
                {
                    DataTypes1 = FillCollection(Scripting.DataTypes);
                }

                return DataTypes1;
            }
        }

        public List<SqlObject> DdlTriggers
        {
            get
            {
                if (DdlTriggers1 == null)
                {
                    DdlTriggers1 = FillCollection(Scripting.DDLTriggers);
                }

                return DdlTriggers1;
            }
        }

        public List<SqlObject> Defaults
        {
            get
            {
                if (Defaults1 == null)
                {
                    Defaults1 = FillCollection(Scripting.Defaults);
                }

                return Defaults1;
            }
        }

        public List<SqlObject> EventNotifications
        {
            get
            {
                if (EventNotifications1 == null)
                {
                    EventNotifications1 = FillCollection(Scripting.EventNotifications);
                }

                return EventNotifications1;
            }
        }

        public List<SqlObject> FullTextCatalogs
        {
            get
            {
                if (FullTextCatalogs1 == null)
                {
                    FullTextCatalogs1 = FillCollection(Scripting.FulltextCatalogs);
                }

                return FullTextCatalogs1;
            }
        }

        public List<SqlObject> FullTextStopLists
        {
            get
            {
                if (FullTextStopLists1 == null)
                {
                    FullTextStopLists1 = FillCollection(Scripting.FulltextStopLists);
                }

                return FullTextStopLists1;
            }
        }

        public List<SqlObject> Functions
        {
            get
            {
                if (Functions1 == null)
                {
                    Functions1 = FillCollection(Scripting.Functions);
                }

                return Functions1;
            }
        }

        /// <summary>
        /// Reads through the Assemblies property, so the first call also fills the Assemblies1
        /// cache. An unknown id gives null rather than throwing.
        /// </summary>
        public SqlObject GetAssemblyById(int assemblyId)
        {
            if (AssemblyById == null)
            {
                AssemblyById = new Dictionary<int, SqlObject>();

                foreach (SqlObject item in Assemblies)
                {
                    AssemblyById[item.Id] = item;
                }
            }

            if (!AssemblyById.TryGetValue(assemblyId, out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Iterates Scripting.DataTypes directly rather than the DataTypes property, so this does
        /// not fill the DataTypes1 cache. An unknown id gives null.
        /// </summary>
        public SqlObject GetDataTypeById(int id)
        {
            if (DataTypesById == null)
            {
                DataTypesById = new Dictionary<int, SqlObject>();
                foreach (SqlObject item in Scripting.DataTypes)
                {
                    DataTypesById.Add(item.Id, item);
                }
            }

            if (!DataTypesById.TryGetValue(id, out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Passes the id straight to Scripting.GetTopObjectById with no type check, so whatever
        /// top-level object has that id is returned. GetRuleById works the same way.
        /// </summary>
        public SqlObject GetDefaultById(int defaultId)
        {
            return Scripting.GetTopObjectById(defaultId);
        }

        /// <summary>
        /// Offline source gives a new empty list on each call, so function column sections come out
        /// empty.
        /// </summary>
        public List<ColumnedSubObject> GetFunctionColumns(int functionId)
        {
            return new List<ColumnedSubObject>();
        }

        /// <summary>
        /// Index size is reported as 0 for any object and index.
        /// </summary>
        public int GetIndexSize(int objectId, int indexId)
        {
            return 0;
        }

        /// <summary>
        /// Not cached: the role list is scanned again on each call and a new list is returned.
        /// </summary>
        public IEnumerable<SqlObject> GetListAssignedRoles(SqlObject obj)
        {
            var listAssignedRoles = new List<SqlObject>();

            foreach (SqlObject member in Scripting.Roles)
            {
                // Entries that are not SqlRole are skipped because the membership check needs
                // SqlRole.Members.
                if (!(member is SqlRole roleMember))
                {
                    continue;
                }

                // A role is kept when GeneralHelper.RoleIsPublic accepts it or when its Members
                // dictionary has obj.Name as a key. For example, a user named "app" is listed
                // under role R only if R.Members contains the key "app", apart from roles that
                // pass RoleIsPublic, which every object gets.
                if (!GeneralHelper.RoleIsPublic(roleMember) && !roleMember.Members.ContainsKey(obj.Name))
                {
                    continue;
                }

                listAssignedRoles.Add(member);
            }

            return listAssignedRoles;
        }

        public List<SqlObject> GetObjectsBySchemaId(int schemaId)
        {
            if (ObjectsBySchemaId == null)
            {
                ObjectsBySchemaId = new Dictionary<int, List<SqlObject>>();

                // Only objects implementing ISql2005SchemaScopedObject carry a SchemaId; all other
                // objects are left out of the map.
                foreach (SqlObject sqlObject in Scripting.Objects)
                {
                    if (!(sqlObject is ISql2005SchemaScopedObject schemaObject))
                    {
                        continue;
                    }

                    // Creates each schema's list on its first object, so the map only holds
                    // schemas that have at least one object.
                    if (!ObjectsBySchemaId.TryGetValue(schemaObject.SchemaId, out var schemaObjectsList))
                    {
                        schemaObjectsList = new List<SqlObject>();
                        ObjectsBySchemaId.Add(schemaObject.SchemaId, schemaObjectsList);
                    }

                    schemaObjectsList.Add(sqlObject);
                }
            }

            // A schema with no objects gets a new empty list that is not stored. A found schema
            // gets the cached list itself, shared by later calls.
            if (!ObjectsBySchemaId.TryGetValue(schemaId, out var result))
            {
                return new List<SqlObject>();
            }

            return result;
        }

        public List<SqlObject> GetObjectsByUserId(int userId)
        {
            if (ObjectsByUserId == null)
            {
                ObjectsByUserId = new Dictionary<int, List<SqlObject>>();

                foreach (SqlObject sqlObject in Scripting.Objects)
                {
                    // GetUserIdBySqlObject returns -1 when no owner can be found; those objects
                    // are skipped, so they appear under no user.
                    int id = GetUserIdBySqlObject(sqlObject);
                    if (id < 0)
                    {
                        continue;
                    }

                    if (!ObjectsByUserId.TryGetValue(id, out var userObjectsList))
                    {
                        userObjectsList = new List<SqlObject>();
                        ObjectsByUserId.Add(id, userObjectsList);
                    }

                    userObjectsList.Add(sqlObject);
                }
            }

            // Returns the cached list for a known owner, otherwise a new empty list that is not
            // stored in the map.
            if (ObjectsByUserId.TryGetValue(userId, out var result))
            {
                return result;
            }

            return new List<SqlObject>();
        }

        public IEnumerable GetOwnerPermissions(ISqlObject owner)
        {
            if (PermissionsByOwner == null)
            {
                PermissionsByOwner = new Dictionary<int, List<SqlPermission>>();

                // Every item in InternalScripting.Objects is cast to SqlObject to reach its
                // Permissions.
                foreach (object item in InternalScripting.Objects)
                {
                    foreach (SqlPermission sqlPermission in ((SqlObject) item).Permissions)
                    {
                        // Grouped by the permission's UserId, the principal the permission is
                        // granted to, not by the object's owner.
                        if (!PermissionsByOwner.TryGetValue(sqlPermission.UserId, out var ownerPermissionList))
                        {
                            ownerPermissionList = new List<SqlPermission>();
                            PermissionsByOwner.Add(sqlPermission.UserId, ownerPermissionList);
                        }

                        ownerPermissionList.Add(sqlPermission);
                    }
                }
            }

            // Looked up by owner.Id; an owner with no permissions gets a new empty List of
            // SqlPermission, typed to match the stored lists.
            if (!PermissionsByOwner.TryGetValue(owner.Id, out var result))
            {
                return new List<SqlPermission>();
            }

            return result;
        }

        /// <summary>
        /// Parameter length is reported as 0 for any function and parameter.
        /// </summary>
        public int GetParameterLength(int functionId, int parameterId)
        {
            return 0;
        }

        /// <summary>
        /// No result-set information is given offline: a new empty list on each call.
        /// </summary>
        public List<List<SqlColumn>> GetProcedureRecordsets(SqlProcedure procedure)
        {
            return new List<List<SqlColumn>>();
        }

        /// <summary>
        /// Gives a new default ColumnedSubObject rather than null, so callers can read it without a
        /// null check.
        /// </summary>
        public ColumnedSubObject GetReturnParameter(int functionId)
        {
            return new ColumnedSubObject();
        }

        public SqlObject GetRuleById(int ruleId)
        {
            return Scripting.GetTopObjectById(ruleId);
        }

        /// <summary>
        /// These three table figures all return string.Empty for every table.
        /// </summary>
        public string GetTableDataSize(SqlTable table)
        {
            return string.Empty;
        }

        public string GetTableIndexSize(SqlTable table)
        {
            return string.Empty;
        }

        public string GetTableRowsCount(SqlTable table)
        {
            return string.Empty;
        }

        public SqlObject GetUserOrRole(int ownerId)
        {
            if (UserAndRolesById == null)
            {
                // Built with Add, so a user and a role, or two users, sharing an Id would throw
                // ArgumentException on the first call.
                UserAndRolesById = new Dictionary<int, SqlObject>();
                foreach (SqlObject item in Scripting.Users)
                {
                    UserAndRolesById.Add(item.Id, item);
                }

                foreach (SqlObject item in Scripting.Roles)
                {
                    UserAndRolesById.Add(item.Id, item);
                }
            }

            if (!UserAndRolesById.TryGetValue(ownerId, out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Same merge as the id overload but keyed by Name; a user and a role with the same name
        /// would make Add throw. An unknown name gives null.
        /// </summary>
        public SqlObject GetUserOrRole(string name)
        {
            if (UserAndRolesByName == null)
            {
                UserAndRolesByName = new Dictionary<string, SqlObject>();
                foreach (SqlObject item in Scripting.Users)
                {
                    UserAndRolesByName.Add(item.Name, item);
                }

                foreach (SqlObject item in Scripting.Roles)
                {
                    UserAndRolesByName.Add(item.Name, item);
                }
            }

            if (!UserAndRolesByName.TryGetValue(name, out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Same instance as Scripting; both names are used across the class.
        /// </summary>
        public Scripting.Scripting InternalScripting
        {
            get { return Scripting; }
        }

        public bool IsAzureCompatible
        {
            get { return InternalScripting.Description.ServerVersion <= -110; }
        }

        /// <summary>
        /// Every function is reported as not deterministic.
        /// </summary>
        public bool IsDeterministicFunction(int functionId)
        {
            return false;
        }

        /// <summary>
        /// These compatibility checks compare the snapshot's ServerVersion with rising thresholds,
        /// so a snapshot passing a higher check also passes every lower one.
        /// </summary>
        public bool IsSql2005Compatible
        {
            get { return InternalScripting.Description.ServerVersion >= 90; }
        }

        public bool IsSql2008Compatible
        {
            get { return InternalScripting.Description.ServerVersion >= 100; }
        }

        public bool IsSql2012Compatible
        {
            get { return InternalScripting.Description.ServerVersion >= 110; }
        }

        public bool IsSql2014Compatible
        {
            get { return InternalScripting.Description.ServerVersion >= 120; }
        }

        public bool IsSql2016Compatible
        {
            get { return InternalScripting.Description.ServerVersion >= 130; }
        }

        /// <summary>
        /// Offline index statistics are a new default IndexStatistics object.
        /// </summary>
        public IndexStatistics LoadIndexStatistics(SqlSubObject index, DocOptions options)
        {
            return new IndexStatistics();
        }

        /// <summary>
        /// Offline table statistics are an empty list, whatever tables and options are passed.
        /// </summary>
        public List<TableStatistics> LoadTablesStatistics(List<SqlObject> tables, DocOptions options)
        {
            return new List<TableStatistics>();
        }

        public List<SqlObject> MessageTypes
        {
            get
            {
                if (MessageTypes1 == null)
                {
                    MessageTypes1 = FillCollection(Scripting.MessageTypes);
                }

                return MessageTypes1;
            }
        }

        /// <summary>
        /// Database name comes from the loaded snapshot's Description, not from Info.DbName.
        /// </summary>
        public string Name
        {
            get { return InternalScripting.Description.Name; }
        }

        public List<SqlObject> PartitionFunctions
        {
            get
            {
                if (PartitionFunctions1 == null)
                {
                    PartitionFunctions1 = FillCollection(Scripting.PartitionFunctions);
                }

                return PartitionFunctions1;
            }
        }

        public List<SqlObject> PartitionSchemes
        {
            get
            {
                if (PartitionSchemes1 == null)
                {
                    PartitionSchemes1 = FillCollection(Scripting.PartitionSchemes);
                }

                return PartitionSchemes1;
            }
        }

        public List<SqlObject> Procedures
        {
            get
            {
                if (Procedures1 == null)
                {
                    Procedures1 = FillCollection(Scripting.Procedures);
                }

                return Procedures1;
            }
        }

        public List<SqlObject> Queues
        {
            get
            {
                if (Queues1 == null)
                {
                    Queues1 = FillCollection(Scripting.Queues);
                }

                return Queues1;
            }
        }

        public List<SqlObject> RemoteServiceBindings
        {
            get
            {
                if (RemoteServiceBindings1 == null)
                {
                    RemoteServiceBindings1 = FillCollection(Scripting.RemoteServiceBindings);
                }

                return RemoteServiceBindings1;
            }
        }

        public List<SqlObject> Roles
        {
            get
            {
                if (Roles1 == null)
                {
                    Roles1 = FillCollection(Scripting.Roles);
                }

                return Roles1;
            }
        }

        public List<SqlObject> Routes
        {
            get
            {
                if (Routes1 == null)
                {
                    Routes1 = FillCollection(Scripting.Routes);
                }

                return Routes1;
            }
        }

        public List<SqlObject> Rules
        {
            get
            {
                if (Rules1 == null)
                {
                    Rules1 = FillCollection(Scripting.Rules);
                }

                return Rules1;
            }
        }

        public List<SqlObject> Schemas
        {
            get
            {
                if (Schemas1 == null)
                {
                    Schemas1 = FillCollection(Scripting.Schemas);
                }

                return Schemas1;
            }
        }

        public List<SqlObject> SearchPropertyLists
        {
            get
            {
                if (SearchPropertyLists1 == null)
                {
                    SearchPropertyLists1 = FillCollection(Scripting.SearchPropertyLists);
                }

                return SearchPropertyLists1;
            }
        }

        public List<SqlObject> Sequences
        {
            get
            {
                if (Sequences1 == null)
                {
                    Sequences1 = FillCollection(Scripting.Sequences);
                }

                return Sequences1;
            }
        }

        public string Server { get; }

        /// <summary>
        /// Read from the snapshot's Description; the compatibility checks above compare the same
        /// value.
        /// </summary>
        public int ServerVersion
        {
            get { return InternalScripting.Description.ServerVersion; }
        }

        public List<SqlObject> Services
        {
            get
            {
                if (Services1 == null)
                {
                    Services1 = FillCollection(Scripting.Services);
                }

                return Services1;
            }
        }

        public List<SqlObject> SymmetricKeys
        {
            get
            {
                if (SymmetricKeys1 == null)
                {
                    SymmetricKeys1 = FillCollection(Scripting.SymmetricKeys);
                }

                return SymmetricKeys1;
            }
        }

        public List<SqlObject> Synonyms
        {
            get
            {
                if (Synonyms1 == null)
                {
                    Synonyms1 = FillCollection(Scripting.Synonyms);
                }

                return Synonyms1;
            }
        }

        /// <summary>
        /// Every table is reported as pinned.
        /// </summary>
        public bool TableIsPinned(int tableId)
        {
            return true;
        }

        public List<SqlObject> Tables
        {
            get
            {
                if (Tables1 == null)
                {
                    Tables1 = FillCollection(Scripting.Tables);
                }

                return Tables1;
            }
        }

        public List<SqlObject> Triggers
        {
            get
            {
                if (Triggers1 == null)
                {
                    Triggers1 = FillCollection(Scripting.Triggers);
                }

                return Triggers1;
            }
        }

        public List<SqlObject> Users
        {
            get
            {
                if (Users1 == null)
                {
                    Users1 = FillCollection(Scripting.Users);
                }

                return Users1;
            }
        }

        public List<SqlObject> Views
        {
            get
            {
                if (Views1 == null)
                {
                    Views1 = FillCollection(Scripting.Views);
                }

                return Views1;
            }
        }

        public List<SqlObject> XmlSchemaCollections
        {
            get
            {
                if (XmlSchemaCollections1 == null)
                {
                    XmlSchemaCollections1 = FillCollection(Scripting.XmlSchemaCollections);
                }

                return XmlSchemaCollections1;
            }
        }

        /// <summary>
        /// Load the database snapshot.
        /// </summary>
        public void Initialize()
        {
            // A new Scripting replaces any previous one; the two decryption flags are set before
            // LoadSnapshot so they apply during the load.
            Scripting = new Scripting.Scripting();
            Scripting.UseDecry = true;
            Scripting.UseDecry2005 = true;
            try
            {
                // The using block closes the file stream once LoadSnapshot returns or throws.
                using (System.IO.Stream stream = System.IO.File.OpenRead(Info.FilePath))
                    Scripting.LoadSnapshot(stream);
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and logged, and the exception does not propagate,
                // so the constructor still completes with Scripting holding whatever the failed
                // load left in it.
                MetroMessage.Exception(null, ex);
                Logger.Error("Error loading database snapshot");
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Free dependencies and scripting data if not used
        /// </summary>
        /// <param name="options">doc options</param>
        internal void FinalizeScriptingAndDependenciesForDatabase(DocOptions options)
        {
            // When dependencies or explicit parsing are requested, scripting data and parse
            // results are kept for later GetDependency2Object calls.
            if (NeedLoadDependencies(options))
            {
                return;
            }

            // Otherwise the snapshot data is freed and the parser state cleared, so
            // GetDependency2Object afterwards returns null.
            InternalScripting.Free();
            ServerParser = null;
            ParsedObjects = null;
        }

        internal Dependency2 GetDependency2Object(Scripting.Scripting scripting, ISqlObject obj,
            out ParsedObject parsedObject)
        {
            // parsedObject is set first so it is null on every early return.
            parsedObject = null;

            // ParsedObjects is null unless InitializeServerParser ran, so without dependency
            // parsing this always returns null.
            if (ParsedObjects == null || scripting == null || obj == null)
            {
                return null;
            }

            // Key format must match the one in InitializeServerParser. For server "S", database
            // "D" and object key "K" both build "S.D.K"; here the parts come from
            // scripting.Description, there from the parsed object.
            string key = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                scripting.Description.ServerName, scripting.Description.Name, obj.Key);

            // TryGetValue leaves parsedObject null when the key is missing.
            if (!ParsedObjects.TryGetValue(key, out parsedObject))
            {
                return null;
            }

            // Dependencies come from the same ServerParser that produced the parsed object.
            return ServerParser.GetObjectDependencies2(parsedObject);
        }

        /// <summary>
        /// Initialize ServerParser and parsed objects after all scripters has init. Requires scripters to be initialized
        /// </summary>
        internal void InitializeScriptingAndDependenciesForDatabase(DocumentGenerator generator)
        {
            // Reads generator.Options directly, so generator must not be null here. Nothing is
            // parsed unless ExplicitlyParse or Dependencies is set.
            if (!NeedLoadDependencies(generator.Options))
            {
                return;
            }

            // Passes only this database's scripting, so the parser sees this single snapshot.
            InitializeServerParser(new IScripting[] {InternalScripting}, generator);
        }

        /// <summary>
        /// Fill collection.
        /// </summary>
        /// <param name="sourceCollection">source collection</param>
        /// <returns>return fill collection</returns>
        private List<SqlObject> FillCollection(IObjectsCollection sourceCollection)
        {
            // Copies into a new list so the cache does not hold the source collection; each item
            // is cast to SqlObject by the foreach.
            List<SqlObject> collection = new List<SqlObject>();

            foreach (SqlObject item in sourceCollection)
            {
                collection.Add(item);
            }

            return collection;
        }

        /// <summary>
        /// Returns the owner principal id, or -1 when neither the schema data nor the owner name
        /// leads to a user or role.
        /// </summary>
        private int GetUserIdBySqlObject(ISqlObject sqlObject)
        {
            int ownerId = -1;

            // Principal ids on schema-scoped objects are only read when the snapshot's
            // Description.Version is at least 90.
            if (InternalScripting.Description.Version >= 90)
            {
                if (sqlObject is ISql2005SchemaScopedObject schemaObject)
                {
                    ownerId = schemaObject.OwningPrincipalId;
                    // A negative OwningPrincipalId falls back to the schema's PrincipalId. For
                    // example, an object with OwningPrincipalId -1 in a schema with PrincipalId 5
                    // gives 5.
                    if (ownerId < 0)
                    {
                        ISql2005Schema schema = schemaObject.Schema;

                        if (schema != null)
                        {
                            ownerId = schema.PrincipalId;
                        }
                    }
                }
            }

            // Used when the version check fails, the object is not schema-scoped, or both ids are
            // negative: the Owner name is looked up through GetUserOrRole(string), which builds
            // the name map on first use.
            if (ownerId < 0)
            {
                SqlObject owner = GetUserOrRole(sqlObject.Owner);

                if (owner != null)
                {
                    ownerId = owner.Id;
                }
            }

            return ownerId;
        }

        /// <summary>
        /// Initialize ServerParser
        /// </summary>
        private void InitializeServerParser(IScripting[] metadata, DocumentGenerator generator)
        {
            ServerParser = new ServerParser();
            // The parser is connected to the scripting data before any options are applied or
            // parsing begins.
            ServerParser.ConnectToDatabases(metadata);

            // Checked only for safety; the one caller has already read generator.Options.
            if (generator != null)
            {
                // Maximum dependency depth comes from the documentation options.
                ServerParser.MaxDepLevel = generator.Options.DbOptions.MaxChildrenDepthLevel;
                if (generator.OnParseError != null)
                {
                    // The handler is copied only when set, so a null handler does not replace the
                    // parser's own.
                    ServerParser.OnParseError = generator.OnParseError;

                }
            }

            // Parsing must finish before GetAllParsedObjects is read below.
            ServerParser.ParseServer(true);

            ParsedObjects = new SortedDictionary<string, ParsedObject>();
            foreach (ParsedObject parsedObject in ServerParser.GetAllParsedObjects())
            {
                // Parsed objects without a ScripterSqlObject have no Key to build the lookup key
                // from, so they are not indexed.
                if (parsedObject.ScripterSqlObject == null)
                {
                    continue;
                }

                string key = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                    parsedObject.ServerName, parsedObject.DatabaseName, parsedObject.ScripterSqlObject.Key);
                // Add throws if two parsed objects produce the same server, database and object
                // key.
                ParsedObjects.Add(key, parsedObject);
            }
        }

        /// <summary>
        /// True when either ExplicitlyParse or Dependencies is set; both
        /// InitializeScriptingAndDependenciesForDatabase and
        /// FinalizeScriptingAndDependenciesForDatabase make their decision from this result.
        /// </summary>
        private static bool NeedLoadDependencies(DocOptions options)
        {
            PerfomanceIntensive poo = options.DbOptions.PerfomanceIntensive;
            return poo.ExplicitlyParse || poo.Dependencies;
        }
    }

    /// <summary>
    /// Class whish keeps initial information about snapshot file
    /// </summary>
    internal class DbSnapshotInfo
    {
        /// <summary>
        /// Database name
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        /// Database version
        /// </summary>
        public int DbVersion { get; set; }

        /// <summary>
        /// Database location in snapshot file
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Option to show is current snapshot checked or not
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Option if the current snapshot is a system database
        /// </summary>
        public bool IsSystem { get; set; }

        /// <summary>
        /// Server name
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Server version
        /// </summary>
        public int ServerVersion { get; set; }

        /// <summary>
        /// Snapshot file name
        /// </summary>
        public string SnpName { get; set; }

        /// <summary>
        /// Option to show is current snapshot checked or not by user
        /// </summary>
        public bool UseChecked { get; set; }
    }
}
