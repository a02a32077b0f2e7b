/*
 * Turns a database's scripting metadata into object hints and keeps them in step when the
 * scripting is replaced. FillDataCollection gathers the candidate objects, keyed by HintKey, which
 * is the object id plus a schema flag. Update diffs that dictionary against the current
 * ObjectHints. Hints whose object is the very same instance are kept as modified; the rest are
 * removed as deleted, and new hints are made for what is left. ChangeScripting resets the loading
 * flag before each update, and ShowObjectScript reports false until ScriptingLoadingComplete is
 * set true from outside.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptingHintDataSource: HintDataSource, IMetadataHintDataSource
    {
        private readonly Autocomplete m_autoComplete;
        private IScripting m_scripting;
        private DatabaseConnectionManager.DatabaseConnectionData m_scriptingManagerItem;
        /// <summary>
        /// Cleared on every ChangeScripting and set again only through the ScriptingLoadingComplete
        /// setter.
        /// </summary>
        private bool m_scriptingLoadingComplete;

        public ScriptingHintDataSource(Autocomplete autoComplete)
        {
            m_autoComplete = autoComplete;
        }

        /// <summary>
        /// Builds a new MetadataHelper on every get. The cast means a non-null scripting must be
        /// the concrete Scripting type, or the get throws.
        /// </summary>
        public virtual MetadataHelper Metadata
        {
            get
            {
                return m_scripting == null ? null : new MetadataHelper((SelsaRen.Common.Scripting.Scripting)m_scripting);
            }
        }

        internal IScripting Scripting
        {
            get
            {
                return m_scripting;
            }
            set
            {
                m_scripting = value;
            }
        }

        internal Autocomplete AutoComplete
        {
            get { return m_autoComplete; }
        }

        internal override bool ShowObjectScript
        {
            get
            {
                return m_scriptingLoadingComplete;
            }
        }

        internal bool ScriptingLoadingComplete
        {
            get { return m_scriptingLoadingComplete; }
            set { m_scriptingLoadingComplete = value; }
        }

        internal DatabaseConnectionManager.DatabaseConnectionData ScriptingManagerItem
        {
            get { return m_scriptingManagerItem; }
        }

        /// <summary>
        /// Dictionary key for a hint. The schema flag keeps a schema or owner entry apart from
        /// another entry with the same id. Example: id 42 with isSchema true and id 42 with
        /// isSchema false are two different keys.
        /// </summary>
        protected struct HintKey
        {
            private readonly ulong m_objectId;
            private readonly bool m_isSchema;

            public HintKey(SqlObject obj)
            {
                m_objectId = obj.ObjectId.Id;
                m_isSchema = false;
            }

            public HintKey(SqlObject obj, bool isSchema)
            {
                m_objectId = obj.ObjectId.Id;
                m_isSchema = isSchema;
            }

            public HintKey(ObjectHint hint)
            {
                m_objectId = hint.Object.ObjectId.Id;
                // Must produce the same key as the constructor used in FillDataCollection, or an
                // existing hint will not be found in the new data.
                m_isSchema = hint.HintType == HintType.Schema;
            }

            public ulong ObjectId
            {
                get { return m_objectId; }
            }

            public bool IsSchema
            {
                get { return m_isSchema; }
            }

            public override bool Equals(object obj)
            {
                if (obj is HintKey)
                {
                    HintKey hintKey = (HintKey) obj;
                    return ObjectId == hintKey.ObjectId && IsSchema == hintKey.IsSchema;
                }
                return false;
            }

            public override int GetHashCode()
            {
                // Equal keys have equal ids and flags, so they give equal hashes, as Dictionary
                // requires.
                return ObjectId.GetHashCode() ^ IsSchema.GetHashCode();
            }
        }

        /// <summary>
        /// Records the connection item first, then runs the same update as the single-argument
        /// overload.
        /// </summary>
        public void ChangeScripting(IScripting inScripting, 
            DatabaseConnectionManager.DatabaseConnectionData item)
        {
            m_scriptingManagerItem = item;
            ChangeScripting(inScripting);
        }

        public virtual void ChangeScripting(IScripting inScripting)
        {
            // Reset before the update so that ShowObjectScript is false for the new scripting
            // until loading is marked complete again.
            m_scriptingLoadingComplete = false;
            Update(inScripting);
        }

        /// <summary>
        /// Drops the scripting and hints without raising any event.
        /// </summary>
        internal void Free()
        {
            m_scripting = null;
           
            Hints.Clear();
        }

        /// <summary>
        /// Passing null would throw here; Update handles null before it calls this.
        /// </summary>
        protected virtual Dictionary<HintKey, SqlObject> FillDataCollection(
            IScripting newScripting)
        {
            Dictionary<HintKey, SqlObject> data = new Dictionary<HintKey, SqlObject>();

            // Instances of ScriptingSystemHintDataSource skip schema and owner entries altogether.
            if (!(this is ScriptingSystemHintDataSource))
            {
                List<string> systemSchemasNames = new List<string>(new[] { "sys", "dbo", "guest", "INFORMATION_SCHEMA" });
                //user objects are contained in n-tire hierarchy in SQL 2005 servers, on 2000 servers - ownership is established through a user
                if (newScripting.Description.ServerVersion >= 90)
                {
                    foreach (Sql2005Schema sql2005Schema in newScripting.Schemas)
                    {
                        // Non-system schemas are always kept. System schemas are kept only if
                        // their names are in the list above.
                        if (!sql2005Schema.IsSystemObject || systemSchemasNames.Contains(sql2005Schema.Name))
                        {
                            data.Add(new HintKey(sql2005Schema, true), sql2005Schema);
                        }
                    }
                }
                else
                {
                    // On lower versions, users stand in as owners and are keyed with the schema
                    // flag, so they become OwnerHints.
                    foreach (SqlUser user in newScripting.Users)
                    {
                        if (!user.IsSystemObject || systemSchemasNames.Contains(user.Name))
                        {
                            data.Add(new HintKey(user, true), user);
                        }
                    }
                }
            }

            // Every category below goes through AddObject and ShouldAddObject. Any two objects
            // that give the same key make Dictionary.Add throw.
            foreach (SqlObject sqlObject in newScripting.Tables)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Views)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Synonyms)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Functions)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Procedures)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Triggers)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.DDLTriggers)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.AsymmetricKeys)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.SymmetricKeys)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Queues)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.EventNotifications)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.FileGroups)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.XmlSchemaCollections)
            {
                AddObject(data, sqlObject);
            }

            // SQL 2005 specific obects
            if (newScripting.Description.ServerVersion >= 90)
            {
                // Users are added here with the schema flag false, so they do not clash with the
                // schema-flagged entries added earlier for the same server version.
                foreach (SqlObject sqlObject in newScripting.Users)
                {
                    AddObject(data, sqlObject);
                }
            }

            foreach (SqlObject sqlObject in newScripting.PartitionFunctions)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.DataTypes)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.FulltextCatalogs)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Roles)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Contracts)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Credentials)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.MessageTypes)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.RemoteServiceBindings)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Routes)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Services)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Assemblies)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Rules)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Defaults)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Certificates)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.Sequences)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.SearchPropertyLists)
            {
                AddObject(data, sqlObject);
            }

            foreach (SqlObject sqlObject in newScripting.FulltextStopLists)
            {
                AddObject(data, sqlObject);
            }

            return data;
        }

        /// <summary>
        /// Subclasses can override this to admit system objects; the default rejects them.
        /// </summary>
        protected virtual bool ShouldAddObject(SqlObject sqlObject)
        {
            return !sqlObject.IsSystemObject;
        }

        /// <summary>
        /// Reference identity only. A reloaded object with the same id but a different instance
        /// counts as different.
        /// </summary>
        private static bool ObjectsAreEquals(SqlObject obj1, SqlObject obj2)
        {
            if (obj1 == null && obj2 == null)
            {
                return true;
            }
            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            if (obj1 == obj2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the hint type from the object class. A User becomes an OwnerHint only when it came
        /// in as a schema entry; otherwise it falls through to a plain ObjectHint.
        /// </summary>
        private IHint GenerateHint(IScripting newScripting, SqlObject obj, bool isSchema)
        {
            SqlObjClass objType = obj.ObjectClass;
            if (isSchema && objType == SqlObjClass.User)
            {
                return new OwnerHint(newScripting, obj as SqlUser, this, null);
            }
            if (objType == SqlObjClass.Schema)
            {
                return new SchemaHint(newScripting, obj as Sql2005Schema, this, null);
            }
            DbDescription dbDescription = newScripting.Description;
            if (objType == SqlObjClass.LinkedServer)
            {
                return new DatabaseObjectHint(obj, dbDescription, this, null);
            }
            if (objType == SqlObjClass.Synonym)
            {
                return new SynonymHint(obj as Sql2005Synonym, dbDescription, this, null);
            }
            return new ObjectHint(obj, dbDescription, this, null);
        }

        /// <summary>
        /// Worked example: hints exist for ids 5, 7 and 9, and data holds 5 (same instance), 7 (new
        /// instance) and 12. Id 5 becomes modified and leaves data. Id 7 is deleted but stays in
        /// data, so a fresh hint is added for it. Id 9 is deleted, and id 12 is added. The result
        /// is deleted [7, 9], added [7, 12] and modified [5].
        /// </summary>
        private void Update(IScripting newScripting)
        {
            List<IHint> deletedHints = new List<IHint>();
            List<IHint> addedHints = new List<IHint>();
            List<IHint> modifiedHints = new List<IHint>();

            // A null scripting removes every hint, including hints that are not ObjectHint.
            if (newScripting == null)
            {
                deletedHints = new List<IHint>(Hints);
                Hints.Clear();
            }
            else
            {
                Dictionary<HintKey, SqlObject> data = FillDataCollection(newScripting);

                // The index is not advanced after RemoveAt, because the following hint moves into
                // the current slot. Hints that are not ObjectHint are skipped and kept.
                for (int index = 0; index < Hints.Count; )
                {
                    ObjectHint hint = Hints[index] as ObjectHint;
                    if (hint != null)
                    {
                        HintKey hintKey = new HintKey(hint);
                        SqlObject sqlObject;
                        if (data.TryGetValue(hintKey, out sqlObject))
                        {
                            if (ObjectsAreEquals(sqlObject, hint.Object))
                            {
                                modifiedHints.Add(hint);
                                data.Remove(hintKey);
                            }
                            else
                            {
                                // The key is left in data on purpose, so the loop below makes a
                                // new hint for the new instance.
                                deletedHints.Add(hint);
                                Hints.RemoveAt(index);
                                continue;
                            }
                        }
                        else
                        {
                            deletedHints.Add(hint);
                            Hints.RemoveAt(index);
                            continue;
                        }
                    }
                    index++;
                }

                foreach (KeyValuePair<HintKey, SqlObject> pair in data)
                {
                    IHint hint = GenerateHint(newScripting, pair.Value, pair.Key.IsSchema);
                    addedHints.Add(hint);
                    Hints.Add(hint);
                }
            }

            // Stored only after the diff is done.
            m_scripting = newScripting;

            // Instances of ScriptScriptingHintDataSource restyle every hint they hold, old and
            // new, before the events go out.
            if (this is ScriptScriptingHintDataSource)
            {
                foreach (BaseHint hint in Hints)
                {
                    hint.HintStyle = HintStyle.HintFromScript;
                }
            }

            GenerateUpdateEvents(modifiedHints, deletedHints, addedHints);
        }

        private void AddObject(Dictionary<HintKey, SqlObject> data, SqlObject value)
        {
            if (ShouldAddObject(value))
            {
                data.Add(new HintKey(value), value);
            }
        }
    }
}
