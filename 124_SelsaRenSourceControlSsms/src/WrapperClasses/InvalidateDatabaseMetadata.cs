/*
 * Rebuilds the per-database object map after the database metadata is reloaded, as a background
 * task started through a TaskFactoryLimitOneByKey keyed by database name. ReloadMetadata snapshots
 * the current Objects, reloads metadata, records which objects and schemas were unchecked, which
 * have insert scripts and which carry migration-script ids, then rebuilds the filter collections
 * from the scripter and saves the options. ReloadMetadataInThread then replaces Objects and
 * refills it in parallel, reusing mapping instances from the snapshot. m_staticDataList and
 * m_migrationScriptsList carry state from the first stage to the second, and m_tokenSource is the
 * shared cancellation source that gets renewed after each pass.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.Options;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Class for invalidate metadata
    /// </summary>
    internal class InvalidateDatabaseMetadata : IInvalidateDatabaseMetadata
    {
        #region Private members

        /// <summary>
        /// Database mapping info object
        /// </summary>
        private readonly IDatabaseMappingInfo m_databaseMappingInfo;

        /// <summary>
        /// Starts reloads keyed by database name, with ReloadMetadata as the work.
        /// </summary>
        private readonly TaskFactoryLimitOneByKey m_task;

        /// <summary>
        /// Shared by CancelReloadMetadata, StartNewOrUseExisting and the parallel pass, and
        /// replaced with a fresh source after cancellation or after that pass finishes.
        /// </summary>
        private CancellationTokenSource m_tokenSource = new CancellationTokenSource();

        /// <summary>
        /// Holds "Owner.Name" of each object that has an insert script; it is refilled before
        /// GetObjects and the parallel pass read it.
        /// </summary>
        private List<string> m_staticDataList = new List<string>();
        private List<WrappedObj> m_migrationScriptsList = new List<WrappedObj>();

        #endregion

        #region C'Tor

        /// <summary>
        /// Class for invalidate metadata
        /// </summary>
        /// <param name="databaseMappingInfo">Database mapping information</param>
        public InvalidateDatabaseMetadata(IDatabaseMappingInfo databaseMappingInfo)
        {
            m_task = new TaskFactoryLimitOneByKey(TaskScheduler.Default);
            m_databaseMappingInfo = databaseMappingInfo;
        }

        #endregion

        #region IInvalidateDatabaseMetadata Members
        /// <summary>
        /// The task most recently returned by the factory, whether new or reused.
        /// </summary>
        public Task TaskReloadMetadataResult { get; private set; }

        /// <summary>
        /// Gets the objects after invalidating
        /// </summary>
        public ConcurrentDictionary<QualifiedKey, IObjectMappingInfo> Objects { get; private set; }

        /// <summary>
        /// Cancels the pending or running reload; the source is renewed once the reload
        /// observes the cancellation or ReloadMetadataInThread's finally block has run.
        /// </summary>
        public void CancelReloadMetadata()
        {
            m_tokenSource.Cancel();
        }

        /// <summary>
        /// Invalidate database metadata
        /// </summary>
        public Task InvalidateMetadata()
        {
            // No token from m_tokenSource is passed on this path; the parallel pass still reads
            // m_tokenSource.Token directly.
            TaskReloadMetadataResult = m_task.StartNewOrUseExisting(m_databaseMappingInfo.DatabaseInfo.DatabaseName, ReloadMetadata);
            return TaskReloadMetadataResult;
        }

        /// <summary>
        /// Method start new process or use existing
        /// </summary>
        public void StartNewOrUseExisting()
        {
            TaskReloadMetadataResult = m_task.StartNewOrUseExisting(m_databaseMappingInfo.DatabaseInfo.DatabaseName, ReloadMetadata, m_tokenSource.Token);
        }

        #endregion

        /// <summary>
        /// Reload metadata
        /// </summary>
        private void ReloadMetadata(CancellationToken cancellationToken)
        {
            // A copy is taken because ReloadMetadataInThread replaces Objects before it looks up
            // existing entries; it is null on the first reload.
            var oldObjects = Objects != null ? new ConcurrentDictionary<QualifiedKey, IObjectMappingInfo>(Objects) : null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                WrapperContainer.SetComparisonOptions(m_databaseMappingInfo.DatabaseInfo.GetScripter(), m_databaseMappingInfo);
                m_databaseMappingInfo.DatabaseInfo.ReloadMetadata();

                // Unchecked entries are the filtered-out ones, keyed as "Owner.Name" for objects
                // and as Owner alone for schemas.
                var filteredObjects = m_databaseMappingInfo.Map.FilteredObjectsCollection.Where(item => !item.IsChecked).Select(item => item.Owner + "." + item.Name).ToList();
                var filteredSchemas = m_databaseMappingInfo.Map.FilteredSchemaCollection.Where(item => !item.IsChecked).Select(item => item.Owner).ToList();
                m_staticDataList = m_databaseMappingInfo.Map.FilteredObjectsCollection.Where(item => item.HasInsertScript).Select(item => item.Owner + "." + item.Name).ToList();
                // new Guid() is Guid.Empty, so only objects with a real migration-script id are
                // kept.
                m_migrationScriptsList = m_databaseMappingInfo.Map.FilteredObjectsCollection.Where(item => item.MigrationScriptUniqueId != new Guid())
                    .Select(item => new WrappedObj(item.Owner + "." + item.Name, item.MigrationScriptUniqueId)).ToList();
                // Both collections are cleared only after the unchecked, static-data and migration
                // lists have been read from them, because they are rebuilt from the scripter
                // below.
                m_databaseMappingInfo.Map.FilteredObjectsCollection.Clear();
                m_databaseMappingInfo.Map.FilteredSchemaCollection.Clear();

                cancellationToken.ThrowIfCancellationRequested();

                //get list of filtered objects and schemas
                var tmpObjectsColl = GetObjects(filteredObjects);

                cancellationToken.ThrowIfCancellationRequested();

                var tmpSchemasColl = GetSchemas(filteredSchemas);

                cancellationToken.ThrowIfCancellationRequested();

                // Mutates FilteredSCObjectsCollection in place, so it must run before
                // FilteredSCObjects is handed the result.
                var tmpSCObjectsColl = GetSCObjects(tmpObjectsColl, tmpSchemasColl);

                cancellationToken.ThrowIfCancellationRequested();

                m_databaseMappingInfo.Map.FilteredObjects(tmpObjectsColl);

                cancellationToken.ThrowIfCancellationRequested();

                m_databaseMappingInfo.Map.FilteredSchemas(tmpSchemasColl);

                cancellationToken.ThrowIfCancellationRequested();

                m_databaseMappingInfo.Map.FilteredSCObjects(tmpSCObjectsColl);

                cancellationToken.ThrowIfCancellationRequested();

                // Persists the rebuilt filter collections before Objects is repopulated.
                ApplicationOptions.Instance.Save();

                /* 
                 * Because real objects in the Objects collection depends on the metadata from the database we need to invalidate objects in different thread
                 */
                ReloadMetadataInThread(oldObjects);
            }
            catch (OperationCanceledException)
            {
                // Don't log. It's as designed
                m_tokenSource = new CancellationTokenSource();
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the returned task completes without a fault and Objects
                // keeps whatever state it reached.
                LogHelper.LogException("DMI:ReloadMetadata", ex);
            }
        }

        /// <summary>
        /// Reads m_tokenSource.Token itself rather than the token given to ReloadMetadata, so
        /// CancelReloadMetadata reaches this pass on either start path.
        /// </summary>
        private void ReloadMetadataInThread(ConcurrentDictionary<QualifiedKey, IObjectMappingInfo> existingObjects)
        {
            Objects = null;
            // Readers see an empty dictionary until the parallel loop fills it.
            Objects = new ConcurrentDictionary<QualifiedKey, IObjectMappingInfo>(); //invalidate and reload metadata
            try
            {
                m_tokenSource.Token.ThrowIfCancellationRequested();
                var po = new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount, CancellationToken = m_tokenSource.Token };

                //get list of checked objects and schemas
                var checkedObjectsColl = m_databaseMappingInfo.Map.FilteredObjectsCollection.Where(item => item.IsChecked).Select(item => item.Owner + "." + item.Name).ToList();
                // Read after ReloadMetadata rebuilt the filter collections, so newly found objects
                // and schemas count as checked.
                var checkedSchemasColl = m_databaseMappingInfo.Map.FilteredSchemaCollection.Where(item => item.IsChecked).Select(item => item.Owner).ToList();

                // Writes go through ConcurrentDictionary.TryAdd, so when two map items yield the
                // same key only the first add is kept.
                Parallel.ForEach(m_databaseMappingInfo.Map.Items, po, dbTypeToFileNameMapItem =>
                {
                    if (!dbTypeToFileNameMapItem.IsIncluded)
                        return;

                    if (dbTypeToFileNameMapItem.Type == SqlObjClass.Unknown)
                        return;

                    // ToList takes a snapshot of the class collection before the filters run.
                    foreach (var sqlObject in m_databaseMappingInfo.DatabaseInfo.GetCollectionByObjectClass(dbTypeToFileNameMapItem.Type).Cast<ISqlObject>().ToList())
                    {
                        var sql2005ScopedDbObject = sqlObject as ISql2005SchemaScopedObject;
                        // Objects without a schema get an empty schema, so their key and lookup
                        // name become ".Name".
                        var schemaName = sql2005ScopedDbObject == null ? string.Empty : sql2005ScopedDbObject.SchemaName;

                        if (ExcludeSpecificObject(sqlObject, checkedObjectsColl, schemaName))
                            continue;

                        if (ExcludeBySchemaObjects(checkedSchemasColl, schemaName, sqlObject))
                            continue;

                        if (Objects.ContainsKey(new QualifiedKey(sqlObject.ObjectClass, schemaName, sqlObject.Name)))
                            continue;

                        IObjectMappingInfo tmpObject;
                        // Reusing the earlier instance keeps its state across reloads; only unseen
                        // keys get a new ObjectMappingInfo.
                        if (existingObjects == null || !existingObjects.TryGetValue(new QualifiedKey(sqlObject.ObjectClass, schemaName, sqlObject.Name), out tmpObject))
                            tmpObject = new ObjectMappingInfo(m_databaseMappingInfo, schemaName, sqlObject.Name, sqlObject.ObjectClass);

                        // Recomputed even for reused instances, so the flag follows the latest
                        // insert-script list.
                        tmpObject.HasInsertScript = m_staticDataList.Contains(((IMappedObject)tmpObject).Schema + "." + ((IMappedObject)tmpObject).Name);
                        // Guid.Empty when no migration script was recorded for this name.
                        Guid migrationScriptScriptUniqueId = SetMigrationScriptId(schemaName, sqlObject);

                        tmpObject.MigrationScriptUniqueId = migrationScriptScriptUniqueId;

                        // Checked after the properties are set but before the add, so framework
                        // objects never enter Objects.
                        if (IgnoreFrameworkObj(tmpObject))
                            continue;

                        Objects.TryAdd(new QualifiedKey(sqlObject.ObjectClass, schemaName, sqlObject.Name), tmpObject);
                    }
                });
                return;
            }
            catch (OperationCanceledException)
            {
                // Don't log. It's as designed
                return;
            }
            finally
            {
                // Runs on success and on cancellation alike, so a Cancel from an earlier run does
                // not cancel the next one.
                m_tokenSource = new CancellationTokenSource();
            }
        }
        
        /// <summary>
        /// Matches by Name alone with an ordinal comparison, whatever the schema or object class.
        /// </summary>
        private bool IgnoreFrameworkObj(IMappedObject mappedObject)
        {
            if (string.Equals(mappedObject.Name, Resource.DEDICATED_MONITOR_TABLE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_LOG_TABLE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_OBJECTS_TABLE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_POLICIES_TABLE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.DB_MONITOR_TRIGGER))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME))
                return true;
            if (string.Equals(mappedObject.Name, Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME))
                return true;
            return false;
        }

        /// <summary>
        /// Example: an object in schema "sales" is excluded unless "sales" is checked; objects with
        /// an empty schema pass the first test, and schema objects themselves are excluded unless
        /// their own name is checked.
        /// </summary>
        private static bool ExcludeBySchemaObjects(List<string> checkedSchemasColl, string schemaName, ISqlObject obj)
        {
            return (!checkedSchemasColl.Contains(schemaName) && !string.IsNullOrEmpty(schemaName)) ||
                (obj.ObjectClass == SqlObjClass.Schema && !checkedSchemasColl.Contains(obj.Name));
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||: system objects are excluded unless named dbo or guest,
        /// users named dbo or guest are always excluded, and non-schema objects are excluded unless
        /// their "schema.name" is checked, while schemas are left to ExcludeBySchemaObjects.
        /// </summary>
        private static bool ExcludeSpecificObject(ISqlObject obj, List<string> checkedObjectsColl, string schemaName)
        {
            return ((obj.IsSystemObject && !obj.Name.Equals("dbo") && !obj.Name.Equals("guest")) ||
                (obj.ObjectClass == SqlObjClass.User && (obj.Name.Equals("dbo") || obj.Name.Equals("guest"))) ||
                !checkedObjectsColl.Contains(schemaName + "." + obj.Name) && (obj.ObjectClass != SqlObjClass.Schema));
        }

        /// <summary>
        /// Gets the schemas which are filtered
        /// </summary>
        /// <returns></returns>
        private GenericObjectsCollection GetSchemas(List<string> filteredSchemas)
        {
            var database = m_databaseMappingInfo.DatabaseInfo;
            var scripter = database.GetScripter();

            var tmpSchemasColl = new GenericObjectsCollection();
            foreach (Sql2005Schema schema in scripter.Schemas)
            {
                // Keeps non-system schemas plus dbo and guest; only schemas that were unchecked
                // before stay unchecked, so new schemas start checked.
                if (!schema.IsSystemObject || schema.Name.Equals("dbo") || schema.Name.Equals("guest"))
                    tmpSchemasColl.Add(filteredSchemas.Contains(schema.Name) ? new ObjectItem<GenericClass>(schema.Name, SqlObjClass.Schema, false) : new ObjectItem<GenericClass>(schema.Name, SqlObjClass.Schema, true));
            }
            return tmpSchemasColl;
        }

        /// <summary>
        /// Gets the list of objects which are filtered
        /// </summary>
        /// <returns></returns>
        private GenericObjectsCollection GetObjects(List<string> filteredObjects)
        {
            var database = m_databaseMappingInfo.DatabaseInfo;
            var scripter = database.GetScripter();

            var tmpObjectsColl = new GenericObjectsCollection();
            foreach (SqlObject obj in scripter.Objects)
            {
                // Schemas are built separately in GetSchemas.
                if (obj.IsSystemObject || (obj.ObjectClass == SqlObjClass.Schema))
                    continue;

                var sql2005ScopedDbObject = obj as ISql2005SchemaScopedObject;
                var schemaName = sql2005ScopedDbObject == null ? string.Empty : sql2005ScopedDbObject.SchemaName;
                Guid migrationScriptScriptUniqueId = SetMigrationScriptId(schemaName, obj);

                try
                {
                    // The four branches cover every combination: the fourth argument is true
                    // exactly when the name was not in filteredObjects, and the fifth exactly when
                    // it is in m_staticDataList; e.g. unchecked "dbo.Orders" with an insert script
                    // gives (false, true).
                    if (filteredObjects.Contains(schemaName + "." + obj.Name) && m_staticDataList.Contains(schemaName + "." + obj.Name))
                        tmpObjectsColl.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, false, true) { MigrationScriptUniqueId = migrationScriptScriptUniqueId });
                    else if (filteredObjects.Contains(schemaName + "." + obj.Name) && !m_staticDataList.Contains(schemaName + "." + obj.Name))
                        tmpObjectsColl.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, false, false) { MigrationScriptUniqueId = migrationScriptScriptUniqueId });
                    else if (!filteredObjects.Contains(schemaName + "." + obj.Name) && m_staticDataList.Contains(schemaName + "." + obj.Name))
                        tmpObjectsColl.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, true, true) { MigrationScriptUniqueId = migrationScriptScriptUniqueId });
                    else if (!filteredObjects.Contains(schemaName + "." + obj.Name) && !m_staticDataList.Contains(schemaName + "." + obj.Name))
                        tmpObjectsColl.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, true, false) { MigrationScriptUniqueId = migrationScriptScriptUniqueId });
                }
                catch (Exception)
                {
                    // Logs which object failed, then rethrows so ReloadMetadata's handler logs the
                    // exception.
                    LogHelper.LogWarning(string.Format("{0}.{1}.{2}", obj.ObjectClass, schemaName, obj.Name));
                    throw;
                }
            }
            return tmpObjectsColl;
        }

        /// <summary>
        /// Sets the unique id for wrapped objects
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private Guid SetMigrationScriptId(string schemaName, ISqlObject obj)
        {
            var result = new Guid();
            // Linear search by "schema.name"; when nothing matches, the result stays Guid.Empty.
            var dbObj = m_migrationScriptsList.Find(wrappedObj => wrappedObj.FullName.Equals(schemaName + "." + obj.Name));
            if (m_migrationScriptsList.Count != 0 && dbObj != null)
            {
                result = dbObj.MigrationScriptUniqueId;
            }
            else
            {
                result = new Guid();
            }
            return result;
        }

        /// <summary>
        /// Gets the list of sc objects which is filtered
        /// </summary>
        /// <param name="objectsList"></param>
        /// <param name="schemasList"></param>
        /// <returns></returns>
        private GenericObjectsCollection GetSCObjects(IEnumerable<ObjectItem<GenericClass>> objectsList, IEnumerable<ObjectItem<GenericClass>> schemasList)
        {

            // Removes from the source-control list every entry that still exists as a database
            // object, so what remains are entries with no database counterpart.
            foreach (ObjectItem<GenericClass> item in objectsList)
            {
                // Tables with insert scripts also have a "Name [Data]" entry that must go along
                // with the table itself.
                if (item.Type == SqlObjClass.Table && item.HasInsertScript)
                {
                    var scObj = m_databaseMappingInfo.Map.FilteredSCObjectsCollection.Where(scObject => scObject.Owner == item.Owner && scObject.Name
                        == item.Name + " [Data]").FirstOrDefault();
                    if (scObj != null)
                        m_databaseMappingInfo.Map.FilteredSCObjectsCollection.Remove(scObj);
                }
                // Only the first match per item is removed.
                var existingScObject = m_databaseMappingInfo.Map.FilteredSCObjectsCollection.Where(scObject => scObject.Owner == item.Owner && scObject.Name == item.Name).FirstOrDefault();
                if (existingScObject != null)
                    m_databaseMappingInfo.Map.FilteredSCObjectsCollection.Remove(existingScObject);
            }
            foreach (ObjectItem<GenericClass> item in schemasList)
            {
                // Schema items carry their name in Owner, as the unchecked-schema extraction also
                // reads it.
                var scSchema = m_databaseMappingInfo.Map.FilteredSCObjectsCollection.Where(scObject => scObject.Name == item.Owner).FirstOrDefault();
                if (scSchema != null)
                    m_databaseMappingInfo.Map.FilteredSCObjectsCollection.Remove(scSchema);
            }
            // Returns the same collection instance that was modified above.
            return m_databaseMappingInfo.Map.FilteredSCObjectsCollection;
        }
        /// <summary>
        /// Pairs an object's "schema.name" with its migration-script id.
        /// </summary>
        class WrappedObj
        {
            public WrappedObj(string fullName, Guid migrationScriptUniqueId)
            {
                FullName = fullName;
                MigrationScriptUniqueId = migrationScriptUniqueId;
            }

            public string FullName { get; }

            public Guid MigrationScriptUniqueId { get; }
        }
    }
}
