/*
 * Tracks which source-controlled objects of a linked database changed between polls. ModifyManager
 * is a lazy singleton that keeps the previous poll's modified objects, exclusion filter and
 * connection. GetModifiedObjects compares the current set with these snapshots, hands the
 * per-object comparison to the model's Modify, and stores the new snapshot. SharedModify reads
 * object state from the shared framework tables, builds an exclusion filter from type, schema and
 * object entries, and on commit clears the edit flags and saves the shared row. ModifiedData
 * carries the three result lists back to the poller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Util;

using DevExpress.Utils.Extensions;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public class ModifiedData
    {
        public List<IPocoSqlObject> ModifiedObjects { get; set; } = new List<IPocoSqlObject>();

        public List<IPocoSqlObject> EditedObjects { get; set; } = new List<IPocoSqlObject>();

        public List<string> ModifiedFilters { get; set; } = new List<string>();

        /// <summary>
        /// Edited objects count as modified even when ModifiedObjects and ModifiedFilters are both
        /// empty.
        /// </summary>
        public bool HasModified()
        {
            return ModifiedObjects.Any() || ModifiedFilters.Any() || HasEdited();
        }

        public bool HasEdited()
        {
            return EditedObjects.Any();
        }
    }

    public class ModifyManager
    {
        private static Lazy<ModifyManager> s_instance = new Lazy<ModifyManager>(() =>
                                                                                {
                                                                                    return new ModifyManager();
                                                                                });

        public static ModifyManager Instance { get => s_instance.Value; }

        /// <summary>
        /// Snapshot keyed by each object's Key(). It is replaced as a whole on each poll rather
        /// than merged.
        /// </summary>
        private Dictionary<string, IPocoSqlObject> LastModifiedObjects { get; set; } =
            new Dictionary<string, IPocoSqlObject>();

        private HashSet<string> LastFilteredObjects { get; set; } = new HashSet<string>();

        private MsSQLConnectionInfo LastConnection { get; set; }

        /// <summary>
        /// Commits through the model's Modify, clears the snapshots, and then commits the object's
        /// entry in the info collection.
        /// </summary>
        public void CommitedObjects(DatabaseInfo databaseInfo,
                                    SQLObject sqlObject,
            bool editOnly = false)
        {
            Modify.GetModifiedModel(databaseInfo.DatabaseModel).Commit(databaseInfo, sqlObject, editOnly);
            Reset();
            databaseInfo.SqlObjectInfoCollection[sqlObject].Commit(editOnly);
        }

        /// <summary>
        /// After this, the next GetModifiedObjects relies on ConnectionChanged against a null
        /// connection. A throwing comparison counts as a change and sets a new baseline.
        /// </summary>
        private void Reset()
        {
            LastModifiedObjects = null;
            LastFilteredObjects = null;
            LastConnection = null;
        }

        internal ModifiedData GetModifiedObjects(MsSQLConnectionInfo activeConnectionInfo,
            SqlObjectInfoCollection collection)
        {
            Modify modify = Modify.GetModifiedModel(activeConnectionInfo.GetLinkInfo()
                                                                       .DatabaseInfo.DatabaseModel);
            // ToDictionary throws if two objects share the same Key(), and that exception reaches
            // the caller.
            var currentModified = modify.GetAllModifiedObjects(activeConnectionInfo).ToDictionary(k => k.Key(),
                                                                                                  v => v);

            var currentFilter = modify.GetFilter(activeConnectionInfo, collection);

            // On the first poll or after a connection switch, the current state becomes the
            // baseline and an empty result is returned, so changes that already existed are not
            // reported.
            if (ConnectionChanged(activeConnectionInfo))
            {
                LastConnection = activeConnectionInfo;
                LastModifiedObjects = currentModified;
                LastFilteredObjects = currentFilter;
                return new ModifiedData();
            }

            // This is a symmetric difference. With a previous filter of {A,B} and a current one of
            // {B,C}, the result is [C, A].
            var filterOutChanged = currentFilter.Except(LastFilteredObjects)
                                                .Union(LastFilteredObjects.Except(currentFilter))
                                                .ToList();

            var lastModified = LastModifiedObjects;

            // Excluded objects are dropped before the comparison and before being stored, so an
            // object that later leaves the filter compares as new.
            var currentModifiedFiltered = currentModified.Values.Where(m => !currentFilter.Contains(m.Key()))
                                                         .ToDictionary(k => k.Key(),
                                                                       v => v);

            var filterData = modify.PassModifyFilter(activeConnectionInfo, lastModified, currentModifiedFiltered);
            filterData.ModifiedFilters = filterOutChanged;

            LastModifiedObjects = currentModifiedFiltered;
            LastFilteredObjects = currentFilter;

            return filterData;
        }

        private bool ConnectionChanged(MsSQLConnectionInfo activeConnectionInfo)
        {
            try
            {
                // Any exception during the comparison is treated as a connection change.
                return !activeConnectionInfo.EqualsWith(LastConnection);
            }
            catch
            {
                return true;
            }
        }
    }

    public class SharedModify : Modify
    {
        public override List<IPocoSqlObject> GetAllModifiedObjects(MsSQLConnectionInfo activeConnectionInfo)
        {
            try
            {
                // Only rows that are edited, dropped, checked out or locked are kept. On failure
                // the error is logged and an empty list is returned, so the poll continues.
                return new List<IPocoSqlObject>(SharedFrameworkObjects.Instance.Objects(activeConnectionInfo)
                                                                      .Where(o => o.IsEdited || o.IsDropped ||
                                                                           o.IsCheckedOut || o.IsLocked)
                                                                      .ToList());
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Exception(e);
                return new List<IPocoSqlObject>();
            }
        }

        public static HashSet<string> GetGlobalFilter(MsSQLConnectionInfo activeConnectionInfo)
        {
            var allFilters = SharedFrameworkObjects.Instance.ExcludedObjects(activeConnectionInfo);

            // Entries with an empty name and an empty schema exclude a whole object type. Their
            // keys are built with an empty schema and name.
            var types = allFilters.Where(o => string.IsNullOrEmpty(o.ObjectName) && string.IsNullOrEmpty(o.SchemaName))
                                  .Select(i => ObjectsExtensions.Key(i.ObjectType, string.Empty, string.Empty))
                                  .ToHashSet();

            // Entries already covered by a type key are removed so they are not counted again at
            // schema or object level.
            allFilters = allFilters.Where(o => !types.Contains(o.Key()))
                                   .ToList();

            // Schema-class entries that have a schema and no object name exclude that schema.
            var schemas = allFilters.Where(o => !string.IsNullOrEmpty(o.SchemaName) &&
                                          SqlObjNameHelper.GetSQLObjectClass(o.ObjectType) == SqlObjClass.Schema &&
                                          string.IsNullOrEmpty(o.ObjectName))
                                    .Select(i => i.ObjectType.Key(i.SchemaName, string.Empty))
                                    .ToHashSet();
            allFilters = allFilters.Where(o => !schemas.Contains(o.Key()))
                                   .ToList();
            // The remaining entries exclude single objects by their own key.
            var objetsName = allFilters.Select(i => i.Key())
                                       .ToHashSet();
            HashSet<string> filter = new HashSet<string>();
            filter.AddRange(types);
            filter.AddRange(schemas);
            filter.AddRange(objetsName);
            return filter;
        }

        public override HashSet<string> GetFilter(MsSQLConnectionInfo activeConnectionInfo,
            SqlObjectInfoCollection collection)
        {
            // Global exclusions are merged into the base filter, and entries already present are
            // left unchanged.
            var filter = base.GetFilter(activeConnectionInfo, collection);

            var globalFilter = GetGlobalFilter(activeConnectionInfo);

            foreach (var sqlobject in globalFilter)
            {
                if (!filter.Contains(sqlobject))
                    filter.Add(sqlobject);
            }

            return filter;
        }

        public override ModifiedData PassModifyFilter(MsSQLConnectionInfo activeConnectionInfo,
            Dictionary<string, IPocoSqlObject> prev,
            Dictionary<string, IPocoSqlObject> last)
        {
            // The base's edited list moves into ModifiedObjects, and EditedObjects is recomputed
            // from both snapshots. The comparer treats a pair as equal when its second entry is
            // null or when both IsEdited and IsDropped agree, and the selector keeps only entries
            // that are edited or dropped.
            var data = base.PassModifyFilter(activeConnectionInfo, prev, last);
            data.ModifiedObjects = data.EditedObjects;
            data.EditedObjects = prev.Differences(last, (x, y) => (y == null || (x.CastTo<Objects>().IsEdited == y.CastTo<Objects>().IsEdited &&
                                                          x.CastTo<Objects>().IsDropped == y.CastTo<Objects>().IsDropped)),
                                    x => x.CastTo<Objects>().IsEdited || x.CastTo<Objects>().IsDropped)
                                     .ToList();

            return data;
        }

        public override void Commit(DatabaseInfo databaseInfo,
                                    SQLObject sqlObject,
            bool editOnly = false)
        {
            Objects sharedObject = sqlObject.GetSharedObject(databaseInfo.CurrentSession);

            // A full commit releases the checkout, the lock and the owning user. An edit-only
            // commit keeps them and only clears IsEdited.
            if (!editOnly)
            {
                sharedObject.IsCheckedOut = false;
                sharedObject.IsLocked = false;
                sharedObject.DatabaseUser = string.Empty;
            }

            sharedObject.IsEdited = false;

            // The shared row is saved before the in-memory info entry is committed.
            sharedObject.Save(databaseInfo);

            databaseInfo.SqlObjectInfoCollection[sqlObject].Commit(editOnly);
        }
    }
}
