/*
 * Keeps a map from SQL objects to their info records and adds a record the first time a key is
 * looked up. Only the records whose state is worth saving are written to JSON, and they go back
 * into the map after loading. UpdateCollection brings the keys in line with the scripter's object
 * list. ReloadObjectStatus resets every record's linked status and exclusion, then applies them
 * again from the link's modified-object data and filter. UpdateIcons then copies each record's
 * status to its tree node, if it has one. DatabaseInfo holds a database's link settings and two of
 * these collections.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Properties;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using Newtonsoft.Json;
using SelsaRen.SourceControl.Domain.Util;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer
{
    [JsonObject(memberSerialization: MemberSerialization.OptIn)]
    public class SqlObjectInfoCollection
    {
        #region MemberVariables

        /// <summary>
        /// Set by the ModifiedObjectInfos getter and read by OnDeserializedMethod, which puts its
        /// records back into the map.
        /// </summary>
        private List<SQLObjectInfo> m_modifiedObjectInfos;

        /// <summary>
        /// Serializes insert-on-read, icon refresh and status reload against each other;
        /// AddToCollection, RemoveFromCollection and UnlinkObjects run without it.
        /// </summary>
        readonly object m_updateCollection = new object();
        #endregion

        #region Properties

        [JsonProperty]
        public List<SQLObject> Excluded { get; set; } = new List<SQLObject>();

        /// <summary>
        /// Filter keys from the last ReloadObjectStatus; new records take their IsExcluded value
        /// from it.
        /// </summary>
        public HashSet<string> LastFilterd { get; set; } = new HashSet<string>();

        /// <summary>
        /// The comparer lets a plain SQLObject find an entry whose key is an SQLObjectInfo
        /// describing the same object.
        /// </summary>
        private ConcurrentDictionary<SQLObject, SQLObjectInfo> m_sqlObjectInfos = new ConcurrentDictionary<SQLObject, SQLObjectInfo>(new SQLObjectEqualityComparer());

        /// <summary>
        /// Never hands back a missing entry: a miss creates one on the spot.
        /// </summary>
        public SQLObjectInfo this[SQLObject key]
        {
            get
            {
                if (m_sqlObjectInfos.TryGetValue(key, out var value))
                    return value;

                // Lock-free fast path first; on a miss TryAdd may lose a race, and the TryGetValue
                // after it then returns the winner, so every caller shares one instance per key.
                lock (m_updateCollection)
                {
                    m_sqlObjectInfos.TryAdd(key, new SQLObjectInfo()
                    {
                        Name = key.Name,
                        Schema = key.Schema,
                        Type = key.Type,
                        IsExcluded = LastFilterd.ContainsEx(key)
                    });
                    m_sqlObjectInfos.TryGetValue(key, out var model);
                    return model;
                }
            }
        }
        #endregion

        [JsonProperty]
        private List<SQLObjectInfo> ModifiedObjectInfos
        {
            get
            {
                // Keeps records that have a migration script, static-data link, an unchecked
                // processing flag or a custom script; the rest are rebuilt from the database and
                // are not saved.
                m_modifiedObjectInfos = m_sqlObjectInfos?.Values.
                    Where(x => x.MigrationScriptGuid != Guid.Empty || x.IsStaticDataLinked || !x.CheckedForProcessing || x.IsCustomScript).ToList();
                return m_modifiedObjectInfos;
            }
        }

        public List<SQLObjectInfo> SqlObjectInfos => GetSqlObjectInfos();

        public List<SQLObject> SqlObjects => m_sqlObjectInfos.Keys.ToList();

        #region Constructors
        public SqlObjectInfoCollection()
        { }

        public SqlObjectInfoCollection(MsSQLConnectionInfo connectionInfo)
        {
            UpdateCollection(connectionInfo);
        }

        /// <summary>
        /// Each record is stored as its own key.
        /// </summary>
        public SqlObjectInfoCollection(List<SQLObjectInfo> sqlObjectInfoList)
        {
            foreach (SQLObjectInfo sqlObjectInfo in sqlObjectInfoList)
                m_sqlObjectInfos.TryAdd(sqlObjectInfo, sqlObjectInfo);
        }
        #endregion

        public void AddToCollection(List<SQLObject> list)
        {
            // Existing keys are skipped, so records already present keep their status across a
            // refresh.
            foreach (SQLObject sqlObject in list.Where(sqlObject => !m_sqlObjectInfos.ContainsKey(sqlObject)))
            {
                // An SQLObjectInfo passed in is stored as it is rather than copied.
                SQLObjectInfo sqlObjectInfo = sqlObject as SQLObjectInfo ?? new SQLObjectInfo(sqlObject);

                m_sqlObjectInfos.TryAdd(sqlObject, sqlObjectInfo);
            }
        }

        public List<SQLObject> GetExcluded()
        {
            return GetSpecific(x => x.IsExcluded);
        }

        public List<SQLObject> GetStatic()
        {
            return GetSpecific(x => x.IsStaticDataLinked);
        }

        public void UpdateIcons()
        {
            lock (m_updateCollection)
            {
                try
                {
                    foreach (var kv in m_sqlObjectInfos)
                    {
                        SQLObjectInfo model = kv.Value;
                        var status = model.NodeImageStatus;
                        if (status == null)
                            continue;
                        status.LinkedStatus = model.LinkedStatus;
                        status.Manager?.UpdateIcon(status.Node, status);
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged and swallowed, and the nodes not yet reached keep
                    // their old icons.
                    AddinLogger.Instance.Exception(e);
                }
            }
        }

        public void UnlinkObjects()
        {
            foreach (SQLObjectInfo model in m_sqlObjectInfos.Values)
            {
                model.LinkedStatus = LinkedStatus.NotLinked;
            }

            UpdateIcons();
        }

        public void ExcludeObjects()
        {
            foreach (KeyValuePair<SQLObject, SQLObjectInfo> sqlObject in m_sqlObjectInfos)
            {
                SQLObjectInfo sql = sqlObject.Value;
                // List.Contains uses default equality, not the map's comparer.
                sql.IsExcluded = Excluded.Contains(sql);
            }
        }

        public void ReloadObjectStatus(MsSQLConnectionInfo connectionInfo)
        {
            lock (m_updateCollection)
            {
                try
                {
                    var linkInfo = connectionInfo.GetLinkInfo();
                    // Without link info, every status stays as it was.
                    if (linkInfo == null)
                        return;

                    Modify modify = Modify.GetModifiedModel(linkInfo.DatabaseInfo.DatabaseModel);

                    LastFilterd = modify.GetFilter(connectionInfo, this);

                    var mods = modify.GetAllModifiedObjects(connectionInfo);
                    // First set all as non-migrated except static
                    foreach (var kv in m_sqlObjectInfos)
                    {
                        SQLObjectInfo model = kv.Value;
                        // Static-data links survive the reset; every other record drops to the
                        // zero LinkedStatus value until the next loop sets it again.
                        model.LinkedStatus = model.IsStaticDataLinked ? LinkedStatus.LinkedStaticData : 0;
                        model.IsExcluded = LastFilterd.ContainsEx(model);
                    }

                    // Next update status for modified/migrated ones
                    foreach (var m in mods.Where(m => !LastFilterd.Contains(m.Key())))
                    {
                        // The object type string has its spaces removed before it is mapped to a
                        // class, so the key matches the scripter's keys.
                        var key = new SQLObject(SelsaRen.Common.Scripting.SqlObjNameHelper.GetSQLObjectClass(m.ObjectType.Replace(" ", "")), m.SchemaName, m.ObjectName);
                        m_sqlObjectInfos.TryGetValue(key, out var model);
                        // Modified objects not yet in the map are added, so the reload can grow
                        // the collection.
                        if (model == null)
                        {
                            model = new SQLObjectInfo(key);
                            m_sqlObjectInfos.TryAdd(key, model);
                        }
                        model.LinkedStatus = m.GetStatus(model.IsStaticDataLinked, linkInfo.DatabaseInfo);
                        model.IsExcluded = LastFilterd.ContainsEx(model);
                    }
                }
                catch (Exception)
                {
                    // Any failure ends the reload silently; records already changed keep their new
                    // values.
                    return;
                }
            }
        }

        /// <summary>
        /// Removes stale keys before adding new ones; existing records are kept.
        /// </summary>
        public SqlObjectInfoCollection UpdateCollection(MsSQLConnectionInfo connectionInfo)
        {
            List<SQLObject> list = ScripterUtility.GetScripterObjectsList(connectionInfo);

            RemoveFromCollection(list);
            AddToCollection(list);
            return this;
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            foreach (var sqlObjectInfo in m_modifiedObjectInfos)
                m_sqlObjectInfos.TryAdd(sqlObjectInfo, sqlObjectInfo);
        }

        private List<SQLObject> GetSpecific(Func<SQLObjectInfo, bool> condition)
        {
            if (m_sqlObjectInfos == null)
                return new List<SQLObject>();

            // Searches only the saved subset from ModifiedObjectInfos, so a record that matches
            // the condition but none of that subset's criteria is not returned.
            var r = ModifiedObjectInfos.FindAll(x => condition(x)).Cast<SQLObject>().ToList();
            return r;
        }

        private List<SQLObjectInfo> GetSqlObjectInfos()
        {
            return m_sqlObjectInfos.Values.ToList();
        }

        private void RemoveFromCollection(List<SQLObject> list)
        {
            // Entries whose Type is zero are kept even when the scripter no longer lists them.
            foreach (SQLObject sqlObject in m_sqlObjectInfos.Keys.Except(list, new SQLObjectEqualityComparer()).Where(x => x.Type != 0))
            {
                m_sqlObjectInfos.TryRemove(sqlObject, out _);
            }
        }

        public void Exclude(SQLObject sqlObject, bool state)
        {
            if (state)
            {
                if (!Excluded.Contains(sqlObject))
                    Excluded.Add(sqlObject);
            }
            else
                Excluded.Remove(sqlObject);
            // The indexer creates the record if needed, so excluding an object that has no record
            // still works.
            this[sqlObject].Exclude(state);
        }
    }

    public class DatabaseInfo
    {
        [JsonIgnore]
        public MsSQLConnectionInfo CurrentSession { get; set; }

        public DatabaseModel DatabaseModel { get; set; }

        [DefaultValue("")]
        public string FrameworkDatabaseName { get; set; }

        public string LocalMigrationScriptsPath { get; set; }

        public string LocalPath { get; set; }

        public string LocalStaticDataPath { get; set; }

        public ServerAndDb ServerAndDb { get; set; }

        /// <summary>
        /// -1 serves as the default value.
        /// </summary>
        [DefaultValue(-1)]
        public int DatabaseId { get; set; } = -1;

        /// <summary>
        /// New instances start true, but JSON without this field fills in the default, false.
        /// </summary>
        [DefaultValue(false)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public bool IsUpgraded { get; set; } = true;

        public SqlObjectInfoCollection RepoSideSqlObjectsCollection { get; set; } = new SqlObjectInfoCollection();

        public SqlObjectInfoCollection SqlObjectInfoCollection { get; set; } = new SqlObjectInfoCollection();

        public DatabaseInfo()
        {
        }
    }
}
