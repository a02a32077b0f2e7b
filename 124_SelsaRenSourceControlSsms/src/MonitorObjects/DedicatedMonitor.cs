/*
 * Polls each mapped dedicated-model database for rows in its monitoring table and turns them into
 * modified-object icons in the SSMS Object Explorer tree. CheckForChange runs the loop: for each
 * qualifying database it calls GetListOfModifiedObjects, which reads the table or reuses a cached
 * copy in MonitoredTableCollection when the row count is unchanged. UpdateObjectsWithImages then
 * marks each object's mapping as modified or not and redraws its tree node. A static
 * ManualResetEventSlim shared by all instances lets SetChangesListenerState pause and resume the
 * loop around tree refreshes. Objects whose database script matches the file script are deleted
 * from the monitoring table through the supplied callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Internal;
using SelsaRen.SourceControlTool;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    /// <summary>
    /// Dedicated Monitor class
    /// </summary>
    internal class DedicatedMonitor
    {
        /// <summary>
        /// Use event signalling to control the execution of the main loop allowing us to pause the current thread
        /// </summary>
        private static readonly ManualResetEventSlim s_resetEvent = new ManualResetEventSlim(true);

        internal delegate void ModifiedObjectsHandler(List<NamedObject> listOfModifiedObjects);

        /// <summary>
        /// Setting the time interval in seconds
        /// </summary>
        private const int TIMER_INTERVAL = 5;
        /// <summary>
        /// Holds the list from the latest poll of the most recently processed database; it is
        /// overwritten for each database on each pass and is null after a failed read.
        /// </summary>
        private List<NamedObject> m_listOfModifiedObjects;
        /// <summary>
        /// Receives the mapping of a database and a DELETE statement;
        /// RemoveUnchangedObjectFromMonitoredTable builds the statement and leaves running it to
        /// this caller-supplied action.
        /// </summary>
        private readonly Action<DatabaseMappingInfo, string> m_removeRowsRelatedToThisDatabaseFromMonitoredTable;
        /// <summary>
        /// Cache of monitoring-table contents keyed by the server-and-database name from
        /// Utility.GetSrvNameDbName; its row count decides whether a poll reloads the table.
        /// </summary>
        private readonly MonitoredTableCollection m_monitoredTableCollection;
        /// <summary>
        /// Invoked with the database name and the newly derived list, and only when the monitoring
        /// table was reloaded.
        /// </summary>
        private readonly SetDbChanges m_setDbChanges;
        /// <summary>
        /// Used as a set of texts already logged, so a failure that repeats on every poll is
        /// written to the log only once. Keys are exception messages (plus any inner message) or
        /// warning texts.
        /// </summary>
        private readonly Dictionary<string, Exception> m_loggedExceptions = new Dictionary<string, Exception>();

        /// <summary>
        /// Initializes a new instance of the DedicatedMonitor class.
        /// </summary>
        internal DedicatedMonitor(Action<DatabaseMappingInfo, string> removeRowsRelatedToThisDatabaseFromMonitoredTable,
            MonitoredTableCollection monitoredTableCollection, SetDbChanges setdbChanges)
        {
            m_removeRowsRelatedToThisDatabaseFromMonitoredTable = removeRowsRelatedToThisDatabaseFromMonitoredTable;
            m_monitoredTableCollection = monitoredTableCollection;
            m_setDbChanges = setdbChanges;
        }

        private ManualResetEventSlim ResetEvent => s_resetEvent;

        /// <summary>
        /// This check does not block, because Wait with a zero timeout returns at once; it is true
        /// whenever the event is unset, that is, after Reset and before the next Set.
        /// </summary>
        private static bool IsMonitoredThreadPaused => !s_resetEvent.Wait(0);

        internal MonitoredTableCollection MonitoredTableCollection => m_monitoredTableCollection;

        /// <summary>
        /// Monitored thread main loop
        /// this thread is looking for a change of the Monitored table every 5 seconds
        ///         -   setting the event when the change has been detected
        /// </summary>
        internal void CheckForChange()
        {
            // The interval option is re-read before every pass, so setting it to 0 ends the loop
            // at the next check.
            while (ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval != 0)
            {
                ResetEvent.Wait(); // Wait until the thread busy event is signalled
                foreach (var mappedDatabase in WrapperContainer.MappedDatabases)
                {
                    // Only dedicated-model databases that have a connection string are polled; all
                    // others are skipped.
                    if (mappedDatabase.Value.DatabaseSCConnectionInfo.DatabaseModel ==
                        Common.SC.DatabaseModel.DedicatedDatabaseModel &&
                        mappedDatabase.Value.DatabaseInfo.ConnectionString != null)
                    {
                        var sqlConnection = new SqlConnectionStringBuilder(mappedDatabase.Value.DatabaseInfo.ConnectionString);
                        // A failed read yields null, which UpdateObjectsWithImages treats as
                        // nothing to do.
                        m_listOfModifiedObjects = GetListOfModifiedObjects(sqlConnection);
                        UpdateObjectsWithImages(sqlConnection, m_listOfModifiedObjects);
                    }
                }
                // TIMER_INTERVAL is in seconds, so each pass is followed by a 5 × 1000 = 5000 ms
                // sleep, however long the pass itself took.
                Thread.Sleep(Convert.ToInt32(TIMER_INTERVAL*1000));
            }
        }

        /// <summary>
        /// For each modified object  updates rows with the change image
        /// </summary>
        internal void UpdateObjectsWithImages(SqlConnectionStringBuilder connectionStringBuilder, List<NamedObject> modifiedObjects)
        {
            if (modifiedObjects == null)
            {
                return;
            }

            // Each object is handled on its own; UpdateImageObjectInTreeNode logs and swallows its
            // exceptions, so one failing object does not stop the rest.
            foreach (NamedObject modifiedObject in modifiedObjects)
            {
                UpdateImageObjectInTreeNode(connectionStringBuilder, modifiedObject);
            }
        }

        /// <summary>
        /// Get list of modified objects from dev database
        /// </summary>
        internal List<NamedObject> GetListOfModifiedObjects(SqlConnectionStringBuilder connectionStringBuilder)
        {
            try
            {
                // The connection is opened for each poll and disposed when the using block ends.
                using (var connection = new SqlConnection(connectionStringBuilder.ConnectionString))
                {
                    //opens connection for SqlDataAdapter if currently not open
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    // The resource string is a format whose placeholder receives the current
                    // database name.
                    string tableName = string.Format(Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, connection.Database);
                    
                    //number of all rows
                    string query = $"SELECT COUNT({Common.SC.Properties.Resource.COL_EVENT}) FROM {tableName}";
                    using (SqlCommand command = new SqlCommand { CommandText = query, Connection = connection })
                    {
                        string serverDatabaseName = Utility.GetSrvNameDbName(connection);
                        // This is the cached copy from the last reload, or null if this database
                        // has not been read yet.
                        DataTable monitoredTableContent = m_monitoredTableCollection[serverDatabaseName];

                        List<NamedObject> listOfModifiedObjects = new List<NamedObject>();
                        int countRowsFromDatabase = Convert.ToInt32(command.ExecuteScalar());

                        // Example: if the cache holds 3 rows and the table now has 4, all rows are
                        // reloaded; if both are 3, the cached rows are reused and no SELECT *
                        // runs. A missing cache always forces a reload.
                        if (monitoredTableContent == null || monitoredTableContent.Rows.Count != countRowsFromDatabase)
                        {
                            SqlDataAdapter adapter = new SqlDataAdapter($"SELECT * FROM {tableName}", connection);
                            DataSet ds = new DataSet(serverDatabaseName);
                            adapter.Fill(ds);
                            
                            // Only the first table of the filled DataSet is used.
                            monitoredTableContent = ds.Tables[0];
                            Utility.GetListOfModifiedObjects(monitoredTableContent, listOfModifiedObjects);

                            if (m_monitoredTableCollection.Count == 0)
                            {
                                //Add Table
                                m_monitoredTableCollection[serverDatabaseName] = monitoredTableContent;
                            }

                            // The fresh rows replace the cached entry, so the next poll compares
                            // against this row count.
                            m_monitoredTableCollection[serverDatabaseName] = monitoredTableContent;
                            m_setDbChanges(connection.Database, listOfModifiedObjects);
                            // Because of this early return, the truncate check below runs only
                            // when the row count matched the cache.
                            return listOfModifiedObjects;
                        }
                        else
                        {
                            // Same derivation as in the reload branch, but taken from the cached
                            // rows.
                            Utility.GetListOfModifiedObjects(monitoredTableContent, listOfModifiedObjects);
                        }

                        //In case of empty listOfModifiedObjects and number of rows is not 0 (Means that all rows is deleted), table will removed from monitoring
                        if (listOfModifiedObjects.Count == 0 && countRowsFromDatabase != 0)
                        {
                            LogHelper.LogInformation("Deleted everything from monitored table");
                            var truncateQuery = $"TRUNCATE TABLE {tableName}";
                            command.CommandText = truncateQuery;
                            // The database table is emptied first, and then the cached rows are
                            // marked deleted.
                            command.ExecuteNonQuery();

                            foreach (DataRow dataRow in monitoredTableContent.Rows)
                            {
                                // Rows filled by the adapter are Unchanged, so Delete only marks
                                // them Deleted and they still count in Rows.Count; the next poll
                                // therefore sees a count that differs from the emptied table and
                                // reloads.
                                dataRow.Delete();
                            }
                        }

                        return listOfModifiedObjects;
                    }
                }
            }
            catch (Exception exc)
            {
                // The key is the message, followed by ";" and the inner message when there is one;
                // the same failure is logged only the first time, and the method then returns
                // null.
                var sExcName = exc.InnerException != null ? $"{exc.Message};{exc.InnerException.Message}" : exc.Message;
                
                if (!m_loggedExceptions.ContainsKey(sExcName))
                {
                    m_loggedExceptions.Add(sExcName, exc);
                    LogHelper.LogException($"DM::GLOfMObj - Unable to retrieve rows for database : {connectionStringBuilder.InitialCatalog};", exc);
                }
            }
            return null;
        }

        /// <summary>
        /// This method allows to control the execution(Pause or resume) of the thread which is monitoring tha DB
        /// </summary>
        internal void SetChangesListenerState(bool listenForChanges)
        {
            // When the interval is 0, the event is left untouched whether pausing or resuming.
            if (ApplicationOptions.Instance.Public.SourceControlPublic
                .SourceControlToSchemaExplorerUpdateInterval == 0)
            {
                return;
            }

            if (listenForChanges)
            {
                s_resetEvent.Set(); // Resume the monitored thread.
            }
            else
            {
                // Block the current thread until the monitored thread goes into wait mode.
                s_resetEvent.Reset();
                while (true)
                {
                    // IsMonitoredThreadPaused tests the event just reset here; the loop pumps
                    // Windows messages until that test reports the event as unset.
                    if (IsMonitoredThreadPaused)
                    {
                        break;
                    }
                    // Force a switch to the waiting monitored thread.
                    Application.DoEvents();
                }
            }
        }

        internal void OnImageUpdate(IObjectMappingInfo omi)
        {
            // A null mapping is ignored.
            if(omi == null)
                return;

            // The tree view is fetched again from the Object Explorer service on every call.
            var treeview = Utility.GetTreeView(SsmsCommandTarget.GetObjectExplorerService());
            UpdateImageObject(omi, treeview);
        }

        internal void UpdateIconsOnFilteringChanged(IEnumerable<SourceControlOptionsInternal.DmiEventArgs> list)
        {
            // The loop is paused so it does not update icons while the tree is being refreshed; an
            // early break below still resumes it.
            SetChangesListenerState(false);

            foreach (SourceControlOptionsInternal.DmiEventArgs changedDmi in list)
            {
                // Entries without a mapping for that server and database are skipped.
                var dmi = WrapperContainer.GetDatabaseMapping(changedDmi.ServerName, changedDmi.DatabaseName);
                if (dmi == null)
                {
                    continue;
                }
                
                // A true result from Utility.GetObjectExplorer stops processing of the remaining
                // entries; the listener is still resumed after the loop.
                if (Utility.GetObjectExplorer(out var treeview))
                {
                    break;
                }

                // The private nodeTable field of the tree view's runtime type is read by
                // reflection. If the field is missing or is not a Hashtable, processing stops with
                // a warning; its value is not used further.
                var field = treeview.GetType().GetField("nodeTable", BindingFlags.Instance | BindingFlags.NonPublic);
                if (field == null)
                {
                    LogHelper.LogWarning("!!!!Getting nodeTableFieldInfo failed!!!!");
                    break;
                }

                if (!(field.GetValue(treeview) is Hashtable))
                {
                    LogHelper.LogWarning("!!!!Getting nodeTable failed!!!!");
                    break;
                }

                // Nodes are matched across the whole flattened tree on text equal to the database
                // name, and only the first match is refreshed. If the same name appears under two
                // servers, only the node found first in breadth-first order is refreshed.
                var foundTreenodes = (from n in treeview.FlattenTree()
                                      where n.Text == dmi.DatabaseInfo.DatabaseName
                                      select n).ToList();

                if (foundTreenodes.Count > 0)
                {
                    //Force refresh of node
                    ((IAutoRefreshableItem)Utility.GetService<INodeInformation>(foundTreenodes[0]).GetService(typeof(IAutoRefreshableItem))).AutoRefresh();
                }
            }
            SetChangesListenerState(true);
        }

        /// <summary>
        /// Update DatabaseMappingInfo of modified object as modified
        /// first looks for object mapping by name if not founded appropriate parent object is searched
        /// </summary>
        internal IObjectMappingInfo SetObjectAsModifiedInDatabaseMappingInfo(SqlConnectionStringBuilder connectionStringBuilder, NamedObject modifiedObject)
        {
            try
            {
                // The mapping is looked up by the connection's data source and by the database
                // recorded on the modified object, not by the connection's initial catalog.
                var dmi = WrapperContainer.GetDatabaseMapping(connectionStringBuilder.DataSource, modifiedObject.Database);
                if (dmi != null)
                {
                    var omi = dmi.MappedObjects.GetObjectMapping(modifiedObject.Type, modifiedObject.Schema, modifiedObject.Name);
                    // NewName may replace the mapping found by name, including a null one, and
                    // only its result is used from here on.
                    omi = dmi.NewName(omi, modifiedObject.Type, modifiedObject.Schema, modifiedObject.Name);
                    if (omi != null)
                    {
                        var omiMod = MarkObjAsModified(modifiedObject, dmi, omi);
                        return omiMod;
                    }

                    // Fallback for child objects: when the object has no mapping, the mapping of
                    // its parent is marked instead (parent type converted by
                    // Utility.GetSqlObjType, same schema, parent name). With no parent type, omi
                    // stays null and null is returned.
                    if (!string.IsNullOrEmpty(modifiedObject.ParentObjType))
                    {
                        omi = dmi.MappedObjects.GetObjectMapping(Utility.GetSqlObjType(modifiedObject.ParentObjType), modifiedObject.Schema, modifiedObject.ParentObjName);
                    }

                    if (omi != null)
                    {
                        var omiMod = MarkObjAsModified(modifiedObject, dmi, omi);
                        return omiMod;
                    }
                }
                else
                {
                    // This warning is logged once per database name, using m_loggedExceptions.
                    var errMsg = "!!!!Get database mapping failed for :" + modifiedObject.Database;

                    if (!m_loggedExceptions.ContainsKey(errMsg))
                    {
                        m_loggedExceptions.Add(errMsg, new Exception(errMsg));
                        LogHelper.LogWarning(errMsg);
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("DedicatedMonitor::SetObjectAsModifiedInDatabaseMappingInfo: ", exc);
                LogHelper.LogWarning(exc.StackTrace);
                // Rethrown after logging; UpdateImageObjectInTreeNode catches it.
                throw;
            }
            // Null means no mapping exists for the object or its parent, or the database itself
            // has no mapping.
            return null;
        }

        /// <summary>
        /// Update Object Explorer change icon from modified false to true
        /// </summary>
        private void UpdateImageObjectInTreeNode(SqlConnectionStringBuilder connectionStringBuilder, NamedObject modifiedObject)
        {
            try
            {
                var omi = SetObjectAsModifiedInDatabaseMappingInfo(connectionStringBuilder, modifiedObject);
                if (omi == null)
                {
                    // With no mapping to mark, the database's cached object is refreshed instead,
                    // looked up by the connection's initial catalog.
                    var tempDmi = WrapperContainer.GetDatabaseMapping(connectionStringBuilder.DataSource, connectionStringBuilder.InitialCatalog);
                    tempDmi.DatabaseInfo.GetSqlObjectRefreshed(modifiedObject.Type, modifiedObject.Schema, modifiedObject.Name);
                    return;
                }

                // A true result from Utility.GetObjectExplorer skips the icon update.
                if (Utility.GetObjectExplorer(out var treeview))
                {
                    return;
                }

                UpdateImageObject(omi, treeview);
            }
            catch (Exception exc)
            {
                // Exceptions are logged and swallowed so that the polling loop can continue with
                // the next object.
                LogHelper.LogException("DedicatedMonitor::UImgObjInTN: ", exc);
                LogHelper.LogWarning(exc.StackTrace);
            }
        }

        private void UpdateImageObject(IObjectMappingInfo omi, TreeView treeView)
        {
            try
            {
                // This is the same reflective nodeTable check as in UpdateIconsOnFilteringChanged,
                // but here a failure ends only this update.
                var field = treeView.GetType().GetField("nodeTable", BindingFlags.Instance | BindingFlags.NonPublic);
                if (field == null)
                {
                    LogHelper.LogWarning("!!!!Getting nodeTableFieldInfo failed!!!!");
                    return;
                }

                if (!(field.GetValue(treeView) is Hashtable))
                {
                    LogHelper.LogWarning("!!!!Getting nodeTable failed!!!!");
                    return;
                }

                // Nodes are matched on the text "schema.name"; for example, schema dbo and name
                // Orders match a node labelled "dbo.Orders".
                var foundTreenodes = (from n in treeView.FlattenTree()
                                      where n.Text == $"{omi.NamedObject.Schema}.{omi.NamedObject.Name}"
                                      select n).ToList();

                if (foundTreenodes.Count == 0)
                {
                    return;
                }

                TreeNode modifiedTreeNode = null;
                SsmsNodeContext tempNodeContext = null;
                // With several matches, the first node whose context server equals the mapping's
                // server wins. For example, "dbo.Orders" shown under servers A and B, with a
                // mapping on B, picks the node under B. If no server matches, modifiedTreeNode
                // stays null and nothing is updated. A single match is taken without a server
                // check.
                if (foundTreenodes.Count > 1)
                {
                    foreach (var treeNode in foundTreenodes)
                    {
                        tempNodeContext = new SsmsNodeContext(Utility.GetService<INodeInformation>(treeNode));
                        if (tempNodeContext.Server.Equals(omi.Database.DatabaseInfo.ServerName))
                        {
                            modifiedTreeNode = treeNode;
                            break;
                        }
                    }
                }
                else
                {
                    tempNodeContext = new SsmsNodeContext(Utility.GetService<INodeInformation>(foundTreenodes[0]));
                    modifiedTreeNode = foundTreenodes[0];
                }

                if (modifiedTreeNode != null)
                {
                    //tempNodeContext.Database is NULL when object is table
                    if (string.Equals($"{omi.NamedObject.Schema}.{omi.NamedObject.Name}", modifiedTreeNode.Text))
                    {
                        if (tempNodeContext.Database == null)
                        {
                            LogHelper.LogWarning($"!!!!tempNodeContext.Database is null!!!! for : {tempNodeContext.Server}");
                            return;
                        }

                        if (omi.Database == null)
                        {
                            LogHelper.LogWarning($"!!!!omi.Database is null!!!! for : {omi.Name}");
                            return;
                        }

                        // The node is redrawn only when both sides have a database and the two
                        // database names are equal.
                        if (tempNodeContext.Database.Equals(omi.Database.DatabaseInfo.DatabaseName))
                        {
                            omi.UpdateTreeNode(tempNodeContext, modifiedTreeNode);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("DedicatedMonitor::UImgObj: ", exc);
                // Rethrown after logging: UpdateImageObjectInTreeNode logs it again, while
                // OnImageUpdate lets it propagate.
                throw;
            }
        }

        /// <summary>
        /// Removes unchanged object from monitored table
        /// </summary>
        private void RemoveUnchangedObjectFromMonitoredTable(NamedObject modifiedObject, IObjectMappingInfo omi, DatabaseMappingInfo dmi)
        {
            // The key is built the same way as in GetListOfModifiedObjects, so it finds the same
            // cache entry; nothing is deleted when that database has no cached monitoring table.
            string serverDatabaseName = Utility.GetSrvNameDbName(new SqlConnection(dmi.DatabaseInfo.ConnectionString));

            if (m_monitoredTableCollection[serverDatabaseName] == null)
            {
                return;
            }

            // ID of the object as it exists in the database now, compared with the ID recorded in
            // the monitoring row.
            int objectId = dmi.DatabaseInfo.GetSqlObjectID(omi.ObjectType, omi.Schema, omi.Name);
            int? modifiedObjectId = modifiedObject.ObjectId;
            string modifiedObjectType = Utility.GetSqlObjType(modifiedObject.Type);
            string tableName = string.Format(Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, dmi.DatabaseInfo.DatabaseName);
            string removeQuery;

            // Three cases apply. With no recorded ID, rows are deleted by type, schema and name
            // where the ID column is null, and single quotes are doubled inside the N'' literals
            // (O'Brien becomes O''Brien). If the recorded ID equals the current ID, rows are
            // deleted by that ID. Otherwise rows are deleted by the recorded ID; for example,
            // recorded 42 and current 57 deletes rows with ID 42.
            if (!modifiedObjectId.HasValue)
            {
                removeQuery =
                    $@"DELETE FROM {tableName} 
                        WHERE ({Common.SC.Properties.Resource.COL_OBJECTID} is NULL) AND {Common.SC.Properties.Resource.COL_OBJTYPE} = N'{modifiedObjectType?.Replace("'", "''")}' AND {Common.SC.Properties.Resource.COL_SCHEMANAME} = N'{omi.Schema?.Replace("'", "''")}' AND {Common.SC.Properties.Resource.COL_OBJNAME} = N'{omi.Name?.Replace("'", "''")}'";
            }
            else if (objectId.Equals(modifiedObjectId))
            {
                removeQuery = $"DELETE FROM {tableName} WHERE ({Common.SC.Properties.Resource.COL_OBJECTID} = {objectId})";
            }
            else
            {
                removeQuery = $"DELETE FROM {tableName} WHERE ({Common.SC.Properties.Resource.COL_OBJECTID} = {modifiedObjectId})";
            }

            // Running the statement is left to the callback supplied to the constructor.
            m_removeRowsRelatedToThisDatabaseFromMonitoredTable.Invoke(dmi, removeQuery);
        }

        private IObjectMappingInfo MarkObjAsModified(NamedObject modifiedObject, DatabaseMappingInfo dmi, IObjectMappingInfo omi)
        {
            bool objMod = true;
            // Only when the database script matches the file script is the object treated as
            // unchanged: its rows are removed and ObjectModified is set to false. Otherwise
            // ObjectModified is set to true. The same mapping instance is returned either way.
            if (!Utility.IsDatabaseScriptDifferentToFileScript(dmi, omi))
            {
                //Change looks like it's not something important so remove the info from monitored table so that next time we don't try to spend time on it
                RemoveUnchangedObjectFromMonitoredTable(modifiedObject, omi, dmi);
                objMod = false;
            }

            omi.ObjectModified = objMod;
            return omi;
        }
    }
}
