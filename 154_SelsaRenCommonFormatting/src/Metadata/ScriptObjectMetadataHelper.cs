/*
 * Keeps script objects in a sorted metadata collection and filters lookups by database.
 * AddObjects, RemoveObjects and SetObjects change Objects only while holding m_lockObjects.
 * RemoveObjects matches items by the script object's UniqueId. Both FindObjects overloads run the
 * base lookup under that lock, then prune dropped objects. They also prune items that are not in
 * Objects and belong to another database. ChangeDbDescription stores a description, maps its
 * numeric server version to a ServerVersion value and records the database name.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Metadata
{
    internal class ScriptObjectMetadataHelper : MetadataHelper
    {
        /// <summary>
        /// Matches items by UniqueId rather than by instance, so RemoveObjects can locate stored
        /// items through freshly built wrappers.
        /// </summary>
        private static readonly IEqualityComparer<ObjectItem> s_equalityComparer = new ScriptObjectItemEqualityComparer();
        /// <summary>
        /// Guards every read and write of Objects made by this class.
        /// </summary>
        private readonly object m_lockObjects = new object();

        internal ScriptObjectMetadataHelper()
        {
            Objects = new SortedCollection<ObjectItem>();
        }

        public override List<ObjectItem> FindObjects(ObjectName objectName, SqlTypes types)
        {
            List<ObjectItem> result;

            lock (m_lockObjects)
            {
                result = base.FindObjects(objectName, types);
            }

            // Filtering runs outside the lock: base.FindObjects hands back its own list, so
            // dropped or foreign-database items can be removed from it while only the lookups
            // into Objects take m_lockObjects.
            RemoveNotCurrentDatabaseObjects(result, objectName.DatabaseName);
            return result;
        }

        public override List<ObjectItem> FindObjects(SqlTypes types)
        {
            List<ObjectItem> result;

            lock (m_lockObjects)
            {
                result = base.FindObjects(types);
            }

            // No database is given, so each foreign item is judged against Description's name.
            RemoveNotCurrentDatabaseObjects(result);
            return result;
        }

        /// <summary>
        /// Thresholds are tested from highest down and the first match wins. For example, 135 fails
        /// &gt;= 140, passes &gt;= 130 and gives Sql2016; -105 gives Azure11; -115 gives Azure12. A
        /// null Description or a value below -120 leaves ServerVersion unchanged.
        /// </summary>
        protected void DetermineServerVersion()
        {
            if (Description == null)
            {
                return;
            }

            if (Description.ServerVersion >= 140)
            {
                ServerVersion = ServerVersion.Sql2017;
                return;
            }

            if (Description.ServerVersion >= 130)
            {
                ServerVersion = ServerVersion.Sql2016;
                return;
            }

            if (Description.ServerVersion >= 120)
            {
                ServerVersion = ServerVersion.Sql2014;
                return;
            }

            if (Description.ServerVersion >= 110)
            {
                ServerVersion = ServerVersion.Sql2012;
                return;
            }

            if (Description.ServerVersion >= 100)
            {
                ServerVersion = ServerVersion.Sql2008;
                return;
            }

            if (Description.ServerVersion >= 90)
            {
                ServerVersion = ServerVersion.Sql2005;
                return;
            }

            if (Description.ServerVersion >= 80)
            {
                ServerVersion = ServerVersion.Sql2000;
                return;
            }

            if (Description.ServerVersion >= -110)
            {
                ServerVersion = ServerVersion.Azure11;
                return;
            }

            if (Description.ServerVersion >= -120)
            {
                ServerVersion = ServerVersion.Azure12;
            }
        }

        internal void AddObjects(IEnumerable<BaseScriptObject> scriptObjects)
        {
            lock (m_lockObjects)
            {
                foreach (var scriptObject in scriptObjects)
                {
                    // Each script object is wrapped in a new ScriptObjectItem and added through
                    // AddWithSort rather than the plain Add plus Sort used by SetObjects.
                    var item = new ScriptObjectItem(scriptObject);
                    Objects.AddWithSort(item);
                }
            }
        }

        internal void ChangeDbDescription(DbDescription description)
        {
            // SetDbDescription must run first because DetermineServerVersion reads Description.
            SetDbDescription(description);
            DetermineServerVersion();
            // The Contains check keeps repeated calls with the same name from adding duplicates.
            if (!DatabaseNames.Contains(description.Name))
            {
                DatabaseNames.Add(description.Name);
            }
        }

        internal void RemoveObjects(IEnumerable<BaseScriptObject> scriptObjects)
        {
            lock (m_lockObjects)
            {
                foreach (var scriptObject in scriptObjects)
                {
                    var item = new ScriptObjectItem(scriptObject);
                    // The new wrapper is a different instance, so only the UniqueId comparer lets
                    // Remove find the stored item.
                    Objects.Remove(item, s_equalityComparer);
                }
            }
        }

        internal void SetObjects(IEnumerable<BaseScriptObject> scriptObjects)
        {
            lock (m_lockObjects)
            {
                // Clearing and refilling happen under one lock, so readers taking m_lockObjects
                // never see a half-filled collection.
                Objects.Clear();

                foreach (var scriptObject in scriptObjects)
                {
                    var item = new ScriptObjectItem(scriptObject);
                    Objects.Add(item);
                }

                // A single sort after the bulk add puts the whole collection in order.
                Objects.Sort();
            }
        }

        private bool IsNotCurrentDatabase(ScriptObjectItem item, string specifiedDatabase)
        {
            // A non-empty specifiedDatabase decides the result, except for table variables, which
            // are always judged against Description. Comparison ignores case: "Sales" versus
            // "sales" counts as current, so the item is kept. With no specifiedDatabase and no
            // Description, the result is false.
            return (!string.IsNullOrEmpty(specifiedDatabase) && (item.ObjectType & SqlTypes.TableVariable) == 0)
                ? !StringHelper.CaseInsensitiveEqualsString(specifiedDatabase, item.ScriptObject.DatabaseName)
                : Description != null && !StringHelper.CaseInsensitiveEqualsString(Description.Name, item.ScriptObject.DatabaseName);
        }

        private void RemoveNotCurrentDatabaseObjects(IList<ObjectItem> result, string specifiedDatabase = null)
        {
            // i advances only when the item is kept; RemoveAt shifts the next entry into slot i,
            // so no entry is skipped.
            for (int i = 0; i < result.Count;)
            {
                var item = result[i] as ScriptObjectItem;

                // Entries that are not ScriptObjectItem are always kept.
                if (item == null)
                {
                    i++;
                }
                else
                {
                    if (item.ScriptObject != null && item.ScriptObject.IsDropped)
                    {
                        result.RemoveAt(i);
                        continue;
                    }

                    bool isOwnItem;
                    lock (m_lockObjects)
                    {
                        // Items held in this helper's own Objects are kept whatever their
                        // database; only foreign items reach the database check.
                        isOwnItem = Objects != null && Objects.FindItem(item, new ObjectItemEqualityComparer()) != null;
                    }

                    if (isOwnItem)
                    {
                        i++;
                        continue;
                    }

                    if (IsNotCurrentDatabase(item, specifiedDatabase))
                    {
                        result.RemoveAt(i);
                        continue;
                    }

                    i++;
                }
            }
        }

        private class ScriptObjectItemEqualityComparer : IEqualityComparer<ObjectItem>
        {
            public bool Equals(ObjectItem x, ObjectItem y)
            {
                var xScriptObjectItem = x as ScriptObjectItem;
                var yScriptObjectItem = y as ScriptObjectItem;

                // Equals is false when either side is not a ScriptObjectItem. UniqueId.CompareTo
                // throws ArgumentNullException if y's UniqueId is null.
                return xScriptObjectItem != null && yScriptObjectItem != null &&
                       xScriptObjectItem.ScriptObject.UniqueId.CompareTo(yScriptObjectItem.ScriptObject.UniqueId) == 0;
            }

            public int GetHashCode(ObjectItem obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException("obj");
                }

                return obj.GetHashCode();
            }
        }
    }
}
