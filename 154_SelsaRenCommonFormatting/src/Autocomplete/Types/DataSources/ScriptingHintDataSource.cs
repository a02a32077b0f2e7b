/*
 * Maintains autocomplete hints for the objects of one scripting. ChangeScripting builds a map of
 * wanted objects through FillDataCollection, compares it with the current hints, and raises update
 * events listing the kept, removed and added hints. Objects are keyed by id plus a schema flag, so
 * one id can stand both for a schema or owner entry and for an ordinary object. Subclasses
 * override ShouldAddObject and FillDataCollection to change which objects enter the map. Setting a
 * null scripting clears all hints.
 */
#region

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptingHintDataSource : HintDataSource, IMetadataHintDataSource
    {
        /// <summary>
        /// Dictionary key that combines an object id with whether the entry stands for a schema or
        /// owner. Equality compares both fields, and the hash XORs their hashes.
        /// </summary>
        protected struct HintKey
        {
            public HintKey(SqlObject obj)
            {
                ObjectId = obj.ObjectId.Id;
                IsSchema = false;
            }

            public HintKey(SqlObject obj, bool isSchema)
            {
                ObjectId = obj.ObjectId.Id;
                IsSchema = isSchema;
            }

            /// <summary>
            /// Rebuilds the key of an existing hint, with IsSchema true only when its type is
            /// HintType.Schema. Update keeps a hint only when this key is found in the new map.
            /// </summary>
            public HintKey(ObjectHint hint)
            {
                ObjectId = hint.Object.ObjectId.Id;
                IsSchema = hint.HintType == HintType.Schema;
            }

            public ulong ObjectId { get; }

            public bool IsSchema { get; }

            public override bool Equals(object obj)
            {
                if (obj is HintKey)
                {
                    var key = (HintKey) obj;
                    return ObjectId == key.ObjectId && IsSchema == key.IsSchema;
                }

                return false;
            }

            public override int GetHashCode()
            {
                return ObjectId.GetHashCode() ^ IsSchema.GetHashCode();
            }
        }

        public ScriptingHintDataSource(Autocomplete autocomplete)
        {
            AutoComplete = autocomplete;
        }

        internal Autocomplete AutoComplete { get; }

        internal IScripting Scripting { get; set; }

        internal bool ScriptingLoadingComplete { get; set; }

        /// <summary>
        /// Set only through the two-argument ChangeScripting, before the update runs.
        /// </summary>
        internal DatabaseConnectionManager.DatabaseConnectionData ScriptingManagerItem { get; private set; }

        /// <summary>
        /// The object script is shown only after ScriptingLoadingComplete is true. ChangeScripting
        /// resets it to false, and only its setter makes it true again.
        /// </summary>
        internal override bool ShowObjectScript
        {
            get { return ScriptingLoadingComplete; }
        }

        /// <summary>
        /// Returns a new MetadataHelper on each read, or null when no scripting is set. The
        /// scripting must be a Scripting.Scripting, since it is cast to that type.
        /// </summary>
        public virtual MetadataHelper Metadata
        {
            get
            {
                if (Scripting == null)
                {
                    return null;
                }

                return new MetadataHelper((Scripting.Scripting) Scripting);
            }
        }

        /// <summary>
        /// Records the connection item first, then rebuilds through the virtual overload.
        /// </summary>
        public void ChangeScripting(IScripting inScripting, DatabaseConnectionManager.DatabaseConnectionData item)
        {
            ScriptingManagerItem = item;
            ChangeScripting(inScripting);
        }

        public virtual void ChangeScripting(IScripting inScripting)
        {
            ScriptingLoadingComplete = false;

            Update(inScripting);
        }

        /// <summary>
        /// Returns every object this source should offer, keyed by HintKey. The system-object
        /// subclass skips the schema and owner entries. Every key must be unique, because
        /// Dictionary.Add throws on a repeated one.
        /// </summary>
        protected virtual Dictionary<HintKey, SqlObject> FillDataCollection(IScripting newScripting)
        {
            var allObjects = new Dictionary<HintKey, SqlObject>();
            if (!(this is ScriptingSystemHintDataSource))
            {
                // System schemas or users with these names are kept; all other system ones are
                // dropped.
                var systemUsers = new List<string>(new[]
                {
                    "sys", "dbo", "guest", "INFORMATION_SCHEMA"
                });

                // From server version 90 the schema entries come from schemas; older versions take
                // them from users.
                if (newScripting.Description.ServerVersion >= 90)
                {
                    foreach (Sql2005Schema schema in newScripting.Schemas)
                    {
                        if (!schema.IsSystemObject || systemUsers.Contains(schema.Name))
                        {
                            allObjects.Add(new HintKey(schema, true), schema);
                        }
                    }
                }
                else
                {
                    foreach (SqlUser user in newScripting.Users)
                    {
                        if (!user.IsSystemObject || systemUsers.Contains(user.Name))
                        {
                            allObjects.Add(new HintKey(user, true), user);
                        }
                    }
                }
            }

            // Ordinary objects enter with IsSchema false and only when ShouldAddObject accepts
            // them; the schema and owner entries above bypass that filter.
            foreach (SqlObject table in newScripting.Tables)
            {
                AddObject(allObjects, table);
            }

            foreach (SqlObject view in newScripting.Views)
            {
                AddObject(allObjects, view);
            }

            foreach (SqlObject synonym in newScripting.Synonyms)
            {
                AddObject(allObjects, synonym);
            }

            foreach (SqlObject function in newScripting.Functions)
            {
                AddObject(allObjects, function);
            }

            foreach (SqlObject procedure in newScripting.Procedures)
            {
                AddObject(allObjects, procedure);
            }

            foreach (SqlObject trigger in newScripting.Triggers)
            {
                AddObject(allObjects, trigger);
            }

            foreach (SqlObject trigger in newScripting.DDLTriggers)
            {
                AddObject(allObjects, trigger);
            }

            foreach (SqlObject key in newScripting.AsymmetricKeys)
            {
                AddObject(allObjects, key);
            }

            foreach (SqlObject key in newScripting.SymmetricKeys)
            {
                AddObject(allObjects, key);
            }

            foreach (SqlObject queue in newScripting.Queues)
            {
                AddObject(allObjects, queue);
            }

            foreach (SqlObject eventNotification in newScripting.EventNotifications)
            {
                AddObject(allObjects, eventNotification);
            }

            foreach (SqlObject fileGroup in newScripting.FileGroups)
            {
                AddObject(allObjects, fileGroup);
            }

            foreach (SqlObject xmlSchema in newScripting.XmlSchemaCollections)
            {
                AddObject(allObjects, xmlSchema);
            }

            // Users are ordinary objects only from version 90; on older servers they appear only
            // as owner entries.
            if (newScripting.Description.ServerVersion >= 90)
            {
                foreach (SqlObject user in newScripting.Users)
                {
                    AddObject(allObjects, user);
                }
            }

            foreach (SqlObject function in newScripting.PartitionFunctions)
            {
                AddObject(allObjects, function);
            }

            foreach (SqlObject datatype in newScripting.DataTypes)
            {
                AddObject(allObjects, datatype);
            }

            foreach (SqlObject catalog in newScripting.FulltextCatalogs)
            {
                AddObject(allObjects, catalog);
            }

            foreach (SqlObject role in newScripting.Roles)
            {
                AddObject(allObjects, role);
            }

            foreach (SqlObject contract in newScripting.Contracts)
            {
                AddObject(allObjects, contract);
            }

            foreach (SqlObject credential in newScripting.Credentials)
            {
                AddObject(allObjects, credential);
            }

            foreach (SqlObject type in newScripting.MessageTypes)
            {
                AddObject(allObjects, type);
            }

            foreach (SqlObject binding in newScripting.RemoteServiceBindings)
            {
                AddObject(allObjects, binding);
            }

            foreach (SqlObject route in newScripting.Routes)
            {
                AddObject(allObjects, route);
            }

            foreach (SqlObject service in newScripting.Services)
            {
                AddObject(allObjects, service);
            }

            foreach (SqlObject assembly in newScripting.Assemblies)
            {
                AddObject(allObjects, assembly);
            }

            foreach (SqlObject rule in newScripting.Rules)
            {
                AddObject(allObjects, rule);
            }

            foreach (SqlObject sql2005Default in newScripting.Defaults)
            {
                AddObject(allObjects, sql2005Default);
            }

            foreach (SqlObject certificate in newScripting.Certificates)
            {
                AddObject(allObjects, certificate);
            }

            foreach (SqlObject sequence in newScripting.Sequences)
            {
                AddObject(allObjects, sequence);
            }

            foreach (SqlObject propertyList in newScripting.SearchPropertyLists)
            {
                AddObject(allObjects, propertyList);
            }

            foreach (SqlObject propertyList in newScripting.FulltextStopLists)
            {
                AddObject(allObjects, propertyList);
            }

            return allObjects;
        }

        /// <summary>
        /// The base filter keeps non-system objects only, and ScriptingSystemHintDataSource inverts
        /// it.
        /// </summary>
        protected virtual bool ShouldAddObject(SqlObject sqlObject)
        {
            return !sqlObject.IsSystemObject;
        }

        /// <summary>
        /// Drops the scripting and all hints without raising update events.
        /// </summary>
        internal void Free()
        {
            Scripting = null;
            Hints.Clear();
        }

        #region private stuff

        private void AddObject(Dictionary<HintKey, SqlObject> data, SqlObject value)
        {
            if (ShouldAddObject(value))
            {
                data.Add(new HintKey(value), value);
            }
        }

        /// <summary>
        /// Checks in order: a user in a schema entry becomes an owner hint, and any schema becomes
        /// a schema hint. File groups and XML schema collections become database-object hints,
        /// synonyms become synonym hints, and everything else becomes a plain ObjectHint.
        /// </summary>
        private IHint GenerateHint(IScripting newScripting, SqlObject obj, bool isSchema)
        {
            SqlObjClass classEx = obj.ObjectClass;
            if (isSchema && classEx == SqlObjClass.User)
            {
                return new OwnerHint(newScripting, obj as SqlUser, this, null);
            }

            if (classEx == SqlObjClass.Schema)
            {
                return new SchemaHint(newScripting, obj as Sql2005Schema, this, null);
            }

            var dbDescription = newScripting.Description;
            if (classEx == SqlObjClass.FileGroup || classEx == SqlObjClass.XMLSchemaCollection)
            {
                return new DatabaseObjectHint(obj, dbDescription, this, null);
            }

            if (classEx == SqlObjClass.Synonym)
            {
                return new SynonymHint(obj as Sql2005Synonym, dbDescription, this, null);
            }

            return new ObjectHint(obj, dbDescription, this, null);
        }

        /// <summary>
        /// Compares by reference after handling nulls. A scripting that supplies a new instance for
        /// the same id therefore replaces the hint instead of keeping it.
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

        private void Update(IScripting newScripting)
        {
            var hintsForRemove = new List<IHint>();
            var newHints = new List<IHint>();
            var hintsN = new List<IHint>();
            // A null scripting removes every current hint and adds none.
            if (newScripting == null)
            {
                hintsForRemove = new List<IHint>(Hints);
                Hints.Clear();
            }
            else
            {
                Dictionary<HintKey, SqlObject> allObjects = FillDataCollection(newScripting);
                // A hint whose key is still in the map with the same object is kept, and its key
                // is removed so no duplicate is generated. Any other hint is removed, and i steps
                // back so the element shifted into its slot is not skipped. Hints that are not
                // ObjectHint stay in the list and are not reported.
                for (var i = 0; i < Hints.Count; i++)
                {
                    var hint = Hints[i] as ObjectHint;
                    if (hint != null)
                    {
                        var key = new HintKey(hint);

                        SqlObject newObj;
                        if (allObjects.TryGetValue(key, out newObj))
                        {
                            if (ObjectsAreEquals(newObj, hint.Object))
                            {
                                hintsN.Add(hint);
                                allObjects.Remove(key);
                            }
                            else
                            {
                                hintsForRemove.Add(hint);
                                Hints.RemoveAt(i);
                                i--;
                            }
                        }
                        else
                        {
                            hintsForRemove.Add(hint);
                            Hints.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // Whatever is left in the map is new. Example: with hints for ids 1 and 2 and a
                // new map {1 with the same instance, 3}, hint 1 is kept, hint 2 removed, and a
                // hint for 3 added.
                foreach (KeyValuePair<HintKey, SqlObject> keyValPair in allObjects)
                {
                    IHint hint = GenerateHint(newScripting, keyValPair.Value, keyValPair.Key.IsSchema);

                    newHints.Add(hint);
                    Hints.Add(hint);
                }
            }

            Scripting = newScripting;

            // For the script-based subclass every hint, kept or new, is restyled as coming from a
            // script.
            if (this is ScriptScriptingHintDataSource)
            {
                foreach (IHint hint in Hints)
                {
                    ((BaseHint)hint).HintStyle = HintStyle.HintFromScript;
                }
            }

            // The lists are passed kept, then removed, then added.
            GenerateUpdateEvents(hintsN, hintsForRemove, newHints);
        }

        #endregion
    }
}
