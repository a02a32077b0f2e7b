/*
 * Polls a monitor table in SQL Server on a background loop, keeps an in-memory copy of its rows,
 * and updates the icons of changed objects in the SSMS Object Explorer tree. On each pass
 * CheckForChange reads the table's row count and, when it differs from the cached count, reloads
 * or merges the rows; it rebuilds the server table when it has gone missing or empty while the
 * cache still holds rows. Each listed object's script is compared with its source-control file,
 * its modified flag is set from that comparison and its tree node is updated. Unchanged objects
 * also have their monitor rows deleted through a constructor callback, after which ListUpdated is
 * raised. A static reset event and a lock-guarded end-of-pass flag let SetChangesListenerState
 * pause the loop and wait for the current pass to finish; the Object Explorer tree view is reached
 * through non-public fields found by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Internal;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Resource = SelsaRen.Common.SC.Properties.Resource;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    /// <summary>
    /// The only static state is the pause event, which every instance shares, so pausing or
    /// resuming through one monitor affects all of them.
    /// </summary>
    internal class DedicatedMonitor
    {
        // Internal delegate to notify when objects were changed
        internal delegate void ModifiedObjectsHandler (List<NamedObject> listOfModifiedObjects);
        // Internal delegate use in order to update image for invoked from scripted configuration
        internal delegate void UpdateImageInObjectExplorerForObjectHandler(ObjectMappingInfo omi);
        
        /// <summary>
        /// Event to notify subscribers about modified objects
        /// </summary>
        internal event ModifiedObjectsHandler ListUpdated;

        /// <summary>
        /// Event to notify when object must be updated on image for invoked from scripted configuration
        /// </summary>
        internal event UpdateImageInObjectExplorerForObjectHandler UpdateImage;

        private const int TIMER_INTERVAL = 5;
        /// <summary>
        /// True while the loop is between passes: sleeping, blocked on the event, or skipping a
        /// paused pass. It is cleared under m_passLock just before a pass starts and set again in
        /// that pass's finally block; SetChangesListenerState reads it to learn that a pause has
        /// taken effect.
        /// </summary>
        private bool m_reachedAtTheEnd;
        /// <summary>
        /// Result of the latest pass. When the row count has not changed, GetListOfModifiedObjects
        /// hands this same list back, so its objects are examined again on each pass.
        /// </summary>
        private List<NamedObject> m_listOfModifiedObjects;
        /// <summary>
        /// Object Explorer service cached by GetObjectExplorer on its first successful lookup;
        /// OnUpdateImage ignores it and looks the service up on each call.
        /// </summary>
        private IObjectExplorerService m_objectExplorer;
        /// <summary>
        /// Receives a database mapping and a ready DELETE statement built in
        /// RemoveUnchangedObjectFromMonitoredTable; running the statement is left to whoever
        /// supplied the callback.
        /// </summary>
        private readonly Action<DatabaseMappingInfo, string> m_removeRowsRelatedToThisDatabaseFromMonitoredTable;
        private readonly Action<ObjectMappingInfo> m_showRefreshInfo;
        /// <summary>
        /// Pairs the loop's IsSet check and flag clearing with the pausing caller's flag read, so a
        /// pause cannot fall between the two steps.
        /// </summary>
        private readonly object m_passLock = new object();

        // reset event controlling thread synchronization...
        private static readonly ManualResetEventSlim s_resetEvent = new ManualResetEventSlim(true);

        internal DedicatedMonitor(
            Action<DatabaseMappingInfo, string> removeRowsRelatedToThisDatabaseFromMonitoredTable,
            Action<ObjectMappingInfo> showRefreshInfo)
        {
            m_removeRowsRelatedToThisDatabaseFromMonitoredTable = removeRowsRelatedToThisDatabaseFromMonitoredTable;
            m_showRefreshInfo = showRefreshInfo;
        }

        /// <summary>
        /// Gives the thread's end state
        /// </summary>
        internal bool ReachedAtTheEnd
        {
            get { return m_reachedAtTheEnd; }
        }

        /// <summary>
        /// Represents monitoring thread and its controll
        /// </summary>
        internal ManualResetEventSlim ResetEvent
        {
            // Returns the static event, so every instance hands out the same object.
            get { return s_resetEvent; }
        }

        /// <summary>
        /// Gets and sets list of modified objects
        /// </summary>
        internal List<NamedObject> ListOfModifiedObjects
        {
            get { return m_listOfModifiedObjects; }
            set { m_listOfModifiedObjects = value; }
        }

        /// <summary>
        /// Method for checking if monitoring is paused
        /// </summary>
        internal static bool IsMonitoredThreadPaused
        {
            // Wait(0) returns at once with the event's state, so this is true exactly while the
            // event is reset, for all instances.
            get { return !s_resetEvent.Wait(0); }
        }
        
        /// <summary>
        /// Method for checking modified objects
        /// </summary>
        internal void CheckForChange()
        {
            // The option is read on each iteration, so setting the update interval to 0 ends the
            // loop after the current pass; its value is not used as a delay, which is a fixed 5000
            // ms.
            while (ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval != 0)
            {
                // Blocks while paused; the event starts set, so the first pass runs without
                // waiting.
                ResetEvent.Wait();

                lock (m_passLock)
                {
                    // Paused after Wait returned: this pass is skipped and the loop blocks again.
                    if (!ResetEvent.IsSet)
                    {
                        continue;
                    }

                    // Cleared only after IsSet was confirmed under the lock, so a pausing caller
                    // that then sees the flag true under the same lock knows no pass is running
                    // and the next one will be skipped.
                    m_reachedAtTheEnd = false;
                }

                try
                {
                    // Points the connection at the catalog holding the monitor table; the
                    // builder's DataSource is later used as the server name when looking up
                    // database mappings.
                    SqlConnectionStringBuilder connectionStringBuilder =
                        new SqlConnectionStringBuilder(SsmsManager.InitialConnection)
                            {
                                InitialCatalog = Resource.INIT_CATALOG_FOR_MONITORED_TABLE
                            };


                    // With no connection string yet, the pass is skipped after a 5000 ms sleep;
                    // the finally block also runs on this continue and sets the flag again.
                    if (String.IsNullOrEmpty(SsmsManager.InitialConnection))
                    {
                        m_reachedAtTheEnd = true;
                        Thread.Sleep(Convert.ToInt32(5000));
                        continue;
                    }

                    // Stored in the field so the next pass can return it again when the row count
                    // has not moved. A null result, from an unchanged count with no earlier list
                    // or from a logged failure, skips the update loop.
                    m_listOfModifiedObjects = this.GetListOfModifiedObjects(connectionStringBuilder);

                    if(m_listOfModifiedObjects != null)
                    {
                        foreach (NamedObject modifiedObject in m_listOfModifiedObjects)
                        {
                            // Runs on the monitor thread; the update logs its own exceptions, so
                            // one failed object does not end this loop.
                            UpdateImageObjectInTreeNode(connectionStringBuilder, modifiedObject);
                        }
                    }
                }
                finally
                {
                    // Runs on every exit from the try, including the continue above and an
                    // exception, so a pausing caller is not left waiting; an exception still
                    // propagates out of CheckForChange and ends the loop.
                    m_reachedAtTheEnd = true;
                }

                // The flag stays true during this sleep, so a pause requested now returns without
                // waiting for another pass.
                Thread.Sleep(Convert.ToInt32(5000));
            }
        }

        /// <summary>
        /// Get list of modified objects
        /// </summary>
        /// <param name="connectionStringBuilder">Connection string for which we get list of modified objects</param>
        /// <returns>List of modified objects</returns>
        internal List<NamedObject> GetListOfModifiedObjects(SqlConnectionStringBuilder connectionStringBuilder)
        {
            // Compares the server's row count with MonitoredTable.NumberOfRows and reads rows only
            // when they differ. For example, cache 3 and server 5 give a reload, a new list and a
            // cached count of 5; a later pass that again sees 5 returns the stored list.
            using (var connection = new SqlConnection(connectionStringBuilder.ConnectionString))
            {
                // A newly created SqlConnection is closed, so this opens it. The Open sits outside
                // the try below, so a connection failure is not logged here and propagates to
                // CheckForChange.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                
                // Returns -1 when the dbo table does not exist, otherwise COUNT of the event
                // column, which leaves out rows where that column is NULL.
                string massiveQueryContainingEveryPossibleValue = string.Format(@"IF NOT EXISTS (SELECT * FROM sys.objects 
                                        WHERE object_id = OBJECT_ID(N'[dbo].[{1}]') AND type in (N'U'))
                                        BEGIN
                                            SELECT -1;
                                        END
                                        ELSE
                                        BEGIN
                                            SELECT COUNT({2}) FROM {0}
                                        END", Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, Resource.DEDICATED_MONITOR_TABLE_NAME, Resource.COL_EVENT);
                
                using (SqlCommand command = new SqlCommand { CommandText = massiveQueryContainingEveryPossibleValue, Connection = connection })
                {
                    try
                    {
                        List<NamedObject> listOfModifiedObjects = new List<NamedObject>();
                        DataSet dataSet;

                        int numberOfRows = Convert.ToInt32(command.ExecuteScalar());

                        // A missing table is rebuilt only when the cache has rows to put back.
                        // With a cached count of 0, the -1 falls through, differs from 0, and the
                        // SELECT below fails inside the try and is logged.
                        if (numberOfRows < 0 && MonitoredTable.NumberOfRows != 0) // 0 means "has no rows", -1 means "monitor table missing"
                        {
                            // we need to recreate and refill the Monitor tbl (if it was deleted after SQL restart)
                            RecreateMonitorTblAfterSqlRestart(connection);
                            // The refill copies the cached rows into the recreated table and fills
                            // listOfModifiedObjects from them. NumberOfRows is left as it was, so
                            // the next pass compares the refilled count with the old cache.
                            RefillMonitorTblAfterSqlRestart(connection, listOfModifiedObjects);
                            return listOfModifiedObjects;
                        }

                        // An empty table with a non-empty cache is refilled, and then execution
                        // continues: the local count is still 0 and differs from the cache, so the
                        // rows are read below and NumberOfRows is stored as 0. Example: cache 4
                        // and server 0 refill the table to 4 rows with a cache of 0, so the next
                        // pass sees 4 against 0 and reads the rows again.
                        if (numberOfRows == 0 && MonitoredTable.NumberOfRows != 0)
                        {
                            // we need to delete all the rows from the Monitor tbl and databaseMapping obj (if SQL Server was restarted)
                            RefillMonitorTblAfterSqlRestart(connection, listOfModifiedObjects);
                        }

                        if (MonitoredTable.NumberOfRows != numberOfRows)
                        {
                            // Reads every column of the monitor table into a new DataSet.
                            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(String.Format("SELECT * FROM {0}", Resource.DEDICATED_MONITOR_TABLE_FULL_NAME), connection);
                            dataSet = new DataSet();
                            sqlDataAdapter.Fill(dataSet);


                            // A non-empty cache is merged with the fresh rows, keeping rows from
                            // both; a null or empty cache is replaced by the fresh table.
                            if (MonitoredTable.MonitoredDataTable != null &&
                                MonitoredTable.MonitoredDataTable.Rows.Count != 0) // this is used after the srchtool tbl was updated
                            {
                                MergeDataWithUniqueRows(dataSet.Tables[0]);
                            }
                            else
                            {
                                MonitoredTable.MonitoredDataTable = dataSet.Tables[0];
                            }


                            // A DataTable can belong to only one DataSet, so the table is added
                            // only when it has none. The DataSet is named after the server, with a
                            // leading dot replaced by the machine name: on machine HOST,
                            // ".\SQLEXPRESS" becomes "HOST\SQLEXPRESS".
                            if (MonitoredTable.MonitoredDataTable.DataSet == null) // add the dtTable to dataSet and preserve the connection state
                            {
                                string dataset = connection.DataSource;
                                if (connection.DataSource.StartsWith("."))
                                {
                                    string tmp = dataset.Remove(0, 1);
                                    dataset = string.Format("{0}{1}",
                                        System.Environment.MachineName, tmp);
                                }
                                DataSet DS =
                                    new DataSet(dataset);
                                DS.Tables.Add(MonitoredTable.MonitoredDataTable);
                            }


                            // The returned list is built from the fresh server rows, not from the
                            // merged cache.
                            Utility.GetListOfModifiedObjects(dataSet.Tables[0], listOfModifiedObjects);
                            MonitoredTable.NumberOfRows = numberOfRows;

                            return listOfModifiedObjects;
                        }

                        // With the count unchanged, the previous pass's list decides the result:
                        // null stays null, an empty list is rebuilt from the cached table, and a
                        // non-empty list is returned as it is.
                        if (ListOfModifiedObjects == null)
                        {
                            return null;
                        }
                        else if (ListOfModifiedObjects.Count == 0)
                        {
                            Utility.GetListOfModifiedObjects(MonitoredTable.MonitoredDataTable, listOfModifiedObjects);
                            return listOfModifiedObjects;
                        }
                        else
                        {
                            return ListOfModifiedObjects;
                        }
                    }
                    catch (Exception ex)
                    {

                        // Any failure in the queries, the merge or the refill is logged and
                        // reported as null, which CheckForChange treats as nothing to update.
                        LogHelper.LogException("SsmsCT::CheckForChange - Unable to retrieve rows for table:", ex);
                    }

                    return null;
                }
            }
        }
        /// <summary>
        /// Turns the property changes listener and update off or on
        /// </summary>
        internal void SetChangesListenerState(bool listenForChanges)
        {
            // With the interval at 0, the method returns without touching the event, so a pause
            // does not wait for a pass.
            if (ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval == 0)
            {
                return;
            }

            if (listenForChanges)
            {
                // Resuming releases a loop that is blocked in Wait.
                s_resetEvent.Set();
            }
            else
            {
                // Pausing resets the event and then waits for the loop to report that it is
                // between passes; Application.DoEvents keeps the caller's message loop running
                // while it waits.
                s_resetEvent.Reset();
                // The wait also ends if another caller sets the event again in the meantime.
                while (IsMonitoredThreadPaused)
                {
                    lock (m_passLock)
                    {
                        // Read under the same lock the loop holds when it clears the flag; true
                        // means no pass is running and none will start until the event is set.
                        if (ReachedAtTheEnd)
                        {
                            return;
                        }
                    }

                    Application.DoEvents();
                }
            }
        }
        
        /// <summary>
        /// Notify all subscribers that they need to update image of objects in watch
        /// </summary>
        /// <param name="listOfModifiedObjects">List of Modified Objects</param>
        internal void OnListUpdated(List<NamedObject> listOfModifiedObjects)
        {
            if (ListUpdated != null)
            {
                ListUpdated(listOfModifiedObjects);
            }
        }

        /// <summary>
        /// Notify all subscribers that they need to update image of object
        /// </summary>
        /// <param name="omi">Object mapping info</param>
        internal void OnImageUpdate(ObjectMappingInfo omi)
        {
            if (UpdateImage != null)
            {
                UpdateImage(omi);
            }
        }

        /// <summary>
        /// Updates object image for object in object explorer. Call this only from context menu and command event
        /// </summary>
        /// <param name="omi">ObjectMappingInfo which image should be updated</param>
        internal void OnUpdateImage(ObjectMappingInfo omi)
        {
            // A null mapping is ignored. The service is looked up on each call rather than taken
            // from the cached field, and its tree is then searched for the object's node.
            if (omi != null)
            {
                IObjectExplorerService objectExplorer =
                    (IObjectExplorerService)
                    ServiceCache.ServiceProvider.GetService(typeof (IObjectExplorerService));
                TreeView treeView = GetTreeView(objectExplorer);
                UpdateImageObjectPreR2(omi, treeView);
            }
        }

        /// <summary>
        /// Updates object explorer according to filters set, invoked from Options UI
        /// </summary>
        /// <param name="list">List of dmiEventArgs</param>
        internal void UpdateIconsOnFilteringChanged(IEnumerable<SourceControlOptionsInternal.DmiEventArgs> list)
        {
            // Pauses polling so the tree is not updated from two threads while it refreshes, and
            // resumes it once all items are handled, including after an early return.
            SetChangesListenerState(false);

            try
            {
                // Each entry names a server and a database; entries without a database mapping are
                // logged and skipped.
                foreach (SourceControlOptionsInternal.DmiEventArgs args in list)
                {
                    DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(args.ServerName, args.DatabaseName);

                    if (dmi == null)
                    {
                        LogHelper.LogWarning("!!!!Get database mapping failed for :" + args.DatabaseName);
                        continue;
                    }

                    // Call object explorer refresh
                    TreeView treeView;

                    // refresh might be faster then updating...
                    if (
                        GetObjectExplorer(out treeView))
                        return;
                    // GetObjectExplorer returns true on failure, which ends the whole method,
                    // while the finally block still resumes polling. The non-public nodeTable
                    // field is only checked here for presence and type, and a missing field or
                    // value also ends the method.
                    FieldInfo nodeTableFieldInfo = treeView.GetType().GetField("nodeTable",
                                                                               BindingFlags.Instance | BindingFlags.NonPublic);

                    if (nodeTableFieldInfo == null)
                    {
                        LogHelper.LogWarning("!!!!Getting nodeTableFieldInfo failed!!!!");
                        return;
                    }

                    var nodeTable = nodeTableFieldInfo.GetValue(treeView) as Hashtable;

                    if (nodeTable == null)
                    {
                        LogHelper.LogWarning("!!!!Getting nodeTable failed!!!!");
                        return;
                    }

                    // Finds database nodes by comparing their text with the database name across
                    // the flattened tree; only the first match is refreshed, and a database with
                    // no node in the tree is skipped.
                    List<TreeNode> node = treeView.FlattenTree().Where(n => n.Text == dmi.DatabaseName).ToList();

                    if (node.Count == 0)
                    {
                        continue;
                    }

                    // AutoRefresh is called on the IAutoRefreshableItem service obtained from the
                    // database node's INodeInformation.
                    INodeInformation nodeInformation = Utility.GetService<INodeInformation>(node[0]);
                    object obj = ((IServiceProvider)nodeInformation).GetService(typeof(IAutoRefreshableItem));
                    ((IAutoRefreshableItem)obj).AutoRefresh();
                }
            }
            finally
            {
                SetChangesListenerState(true);
            }
        }

        /// <summary>
        /// Sets object as modified in its Database Mapping Info object.
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        /// <param name="modifiedObject"> </param>
        /// <returns>Returns the object's mapping info if it is referenced by its Database Mapping Information, otherwise null</returns>
        internal ObjectMappingInfo SetObjectAsModifiedInDatabaseMappingInfo(
            SqlConnectionStringBuilder connectionStringBuilder, NamedObject modifiedObject)
        {    
            try
            {
                // The mapping is found by the server name from the connection builder and the
                // database named in the monitor row.
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(connectionStringBuilder.DataSource,
                                                                              modifiedObject.Database);

                if (dmi != null)
                {
                    // An object without a mapping makes the method return null, so the caller
                    // leaves its tree node unchanged.
                    ObjectMappingInfo omi = dmi.GetObjectMapping(modifiedObject.Type, modifiedObject.Schema,
                                                                 modifiedObject.Name);

                    if (omi != null)
                    {
                        bool status = true; 
                        
                        // An object whose script matches its file has its monitor rows deleted and
                        // is marked unmodified; any other result, including a failed comparison,
                        // marks it modified.
                        if (!CheckIfObjectIsDifferentToFile(dmi, omi))
                        {
                            RemoveUnchangedObjectFromMonitoredTable(modifiedObject, omi, dmi);
                            status = false;
                        }
                        
                        omi.ObjectModified = status;
                        return omi;
                    }
                }
                else
                {
                    LogHelper.LogWarning("!!!!Get database mapping failed for :" + modifiedObject.Database);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsCT::SetObjectAsModifiedInDatabaseMappingInfo: ", ex);
                LogHelper.LogWarning(ex.StackTrace);
                // Rethrown after logging, so the failure reaches UpdateImageObjectInTreeNode, which
                // logs it.
                throw;
            }

            return null;
        }

        /// <summary>
        /// Remove the rows with duplicate objectNames and databaseNames
        /// </summary>
        /// <param name="dataTable">Monitor table</param>
        private static void MergeDataWithUniqueRows(DataTable dataTable)
        {
            // Merges the fresh server rows into the cache as a distinct union by value, with rows
            // found in both tables first and then rows found in only one. Example: cache {A, B}
            // and server {B, C} give B, A, C, so a row removed from the server stays in the cache.
            EnumerableRowCollection<DataRow> query1 =
                from order in dataTable.AsEnumerable() select order;

            EnumerableRowCollection<DataRow> query2 =
                from order in MonitoredTable.MonitoredDataTable.AsEnumerable() select order;


            // CopyToDataTable throws InvalidOperationException on a source with no rows; the
            // caller merges only into a non-empty cache. The copies keep the lazy queries below
            // independent of the cache, which is cleared before they are enumerated.
            DataTable boundTable = query1.CopyToDataTable();
            DataTable newBoundTable = query2.CopyToDataTable();

            // DataRowComparer.Default compares rows by column values, so Intersect, Except and
            // Union also drop rows that repeat by value.
            IEnumerable<DataRow> dataRows =
                    newBoundTable.AsEnumerable().
                        Intersect(boundTable.AsEnumerable(), DataRowComparer.Default);

            // newBoundTable holds the cache copy and boundTable the server copy, so this yields
            // cache-only rows and the next query yields server-only rows.
            IEnumerable<DataRow> firstExceptSecond =
                newBoundTable.AsEnumerable().
                    Except(boundTable.AsEnumerable(), DataRowComparer.Default);

            IEnumerable<DataRow> secondExceptFirst =
                    boundTable.AsEnumerable().
                        Except(newBoundTable.AsEnumerable(), DataRowComparer.Default);

            var missingRows = firstExceptSecond.Union(secondExceptFirst);
            
            // Clearing removes the rows but keeps the cached schema, so each ItemArray copied
            // below must match its columns.
            MonitoredTable.MonitoredDataTable.Rows.Clear();
            foreach (var row in dataRows)
            {
                DataRow newRow = MonitoredTable.MonitoredDataTable.NewRow();
                // Only the values are copied; each new row is added to the cached table in the
                // Added state.
                newRow.ItemArray = row.ItemArray;
                MonitoredTable.MonitoredDataTable.Rows.Add(newRow);
            }
            foreach (var row in missingRows)
            {
                DataRow newRow = MonitoredTable.MonitoredDataTable.NewRow();
                newRow.ItemArray = row.ItemArray;
                MonitoredTable.MonitoredDataTable.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Recreate monitoring table fre to MonitorEvents.sql script (if the Monitoring table was deleted after SQL Server restart)
        /// </summary>
        /// <param name="connection">Initial connection</param>
        private void RecreateMonitorTblAfterSqlRestart(SqlConnection connection)
        {
            var assembly = Assembly.GetExecutingAssembly();
            string scriptToRun = string.Empty;
            // Reads the embedded script and fills its placeholders {0} through {16} from the
            // seventeen arguments below, so each index in the script refers to the argument at
            // that position and any literal brace in it must be doubled.
            var bufferedStreamReader = new StreamReader(assembly.GetManifestResourceStream("SelsaRen.SourceControl.Ssms.Scripts.CreateDatabaseLogTable.sql"));
            scriptToRun = string.Format(bufferedStreamReader.ReadToEnd(),
                Resource.INIT_CATALOG_FOR_MONITORED_TABLE,
                Resource.DEDICATED_MONITOR_TABLE_NAME,
                Resource.DEDICATED_MONITOR_TABLE_FULL_NAME,
                Resource.COL_ID,
                Resource.COL_OBJECTID,
                Resource.COL_POSTTIME,
                Resource.COL_DATABASE_USER,
                Resource.COL_EVENT,
                Resource.COL_SCHEMANAME,
                Resource.COL_DATABASENAME,
                Resource.COL_OBJNAME,
                Resource.COL_OBJTYPE,
                Resource.COL_NEWOBJNAME,
                Resource.COL_PARENTOBJNAME,
                Resource.COL_PARENTOBJTYPE,
                Resource.COL_TSQL,
                Resource.COL_XMLEVENT
                );

            using (SqlCommand command = new SqlCommand(scriptToRun, connection))
            {
                try
                {
                    // The caller passes an open connection, so this opens it only if it has been
                    // closed in the meantime.
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }
                    // The script runs as a single batch. A SqlException is only logged, and the
                    // caller still goes on to the refill.
                    command.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    LogHelper.LogException("SsmsCT::RecreateMonitorTblAfterSqlRestart: ", ex);
                }
            }
        }

        /// <summary>
        /// Refill monitor table with the static list of DB objects (after SQL Server restart/data loss)
        /// </summary>
        /// <param name="connection">Initial connection</param>
        /// <param name="listOfModifiedObjects">List of modified objects</param>
        private void RefillMonitorTblAfterSqlRestart(SqlConnection connection, List<NamedObject> listOfModifiedObjects)
        {
            // Selects the fourteen monitor columns by name; the cached rows are later copied into
            // this table by column position.
            SqlDataAdapter da =
                    new SqlDataAdapter(String.Format(@"SELECT {0}, {1}, {2}, {3}, {4}, {5}, 
                                            {6}, {7}, {8}, {9}, {10},
                                            {11}, {12}, {13} FROM {14}", Resource.COL_ID, Resource.COL_OBJECTID, Resource.COL_POSTTIME, Resource.COL_DATABASE_USER, Resource.COL_EVENT, Resource.COL_SCHEMANAME, Resource.COL_DATABASENAME, Resource.COL_OBJNAME, Resource.COL_OBJTYPE, Resource.COL_NEWOBJNAME, Resource.COL_PARENTOBJNAME, Resource.COL_PARENTOBJTYPE, Resource.COL_TSQL, Resource.COL_XMLEVENT, Resource.DEDICATED_MONITOR_TABLE_FULL_NAME), connection);

            DataTable dtTable = new DataTable();

            // SqlCommandBuilder derives the INSERT and UPDATE commands from this SELECT; building
            // the UPDATE needs a key column in the table's schema.
            using (SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(da))
            {
                try
                {
                    da.UpdateCommand = cmdBuilder.GetUpdateCommand();
                    da.InsertCommand = cmdBuilder.GetInsertCommand();
                    // AddWithKey loads the primary key into dtTable, so a cached row whose key is
                    // already on the server makes Rows.Add throw, and the catch below logs it and
                    // ends the copy.
                    da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    da.Fill(dtTable);

                    // Copies each cached row by column position, so the cached table's columns
                    // must line up with the SELECT list; a cache with more columns than dtTable
                    // throws and is logged.
                    for (int i = 0; i < MonitoredTable.MonitoredDataTable.Rows.Count; i++)
                    {
                        DataRow r1 = (MonitoredTable.MonitoredDataTable.Rows[i]);
                        DataRow r2 = dtTable.NewRow();

                        for (int j = 0; j < MonitoredTable.MonitoredDataTable.Columns.Count; j++)
                        {
                            r2[j] = r1[j];
                        }
                        dtTable.Rows.Add(r2);
                    }

                    // Update sends the added rows to the server through the generated INSERT
                    // command.
                    da.Update(dtTable);
                }
                catch (SqlException ex)
                {
                    LogHelper.LogException(ex);

                }
                catch (Exception ex)
                {
                    LogHelper.LogException(ex);

                }

                // Runs even when the copy or the update failed, so the list reflects whatever rows
                // dtTable holds at that point; the list is also stored as the current one.
                Utility.GetListOfModifiedObjects(dtTable, listOfModifiedObjects);
                m_listOfModifiedObjects = listOfModifiedObjects;
            }
        }
        /// <summary>
        /// Check if the object is different to the one on disk
        /// </summary>
        /// <param name="dmi">Database Mapping Info</param>
        /// <param name="omi">Object Mapping Info</param>
        /// <returns></returns>
        private bool CheckIfObjectIsDifferentToFile(DatabaseMappingInfo dmi, ObjectMappingInfo omi)
        {
            // Returns true, keeping the object marked modified, when no file is on disk, the file
            // differs from the database script, or an exception occurs. It returns false, so the
            // caller deletes the object's monitor rows, when the files match, no path is found or
            // doNotReturn is set.
            try
            {
                bool doNotReturn;
                string scriptInDB = WrapperContainer.GetObjectScriptRefreshed(omi.SqlObjectInfo, out doNotReturn);

                FileInfo tmpFileInfo = null;

                // Transaction-based databases are compared with the last-changes path and all
                // others with the source-control path.
                string getFilePath = (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.TransactionBased)
                                  ? omi.LastChangesPath
                                  : omi.SourceControlPath;

                if (string.IsNullOrEmpty(getFilePath))
                {
                    LogHelper.LogWarning("CheckIfObjectIsDifferentToFile failed:Error in getting path for object: " +
                                         omi.ObjectName);
                    return false;
                }

                if (doNotReturn)
                {
                    return false;
                }

                // A path to a file that does not exist counts as a difference.
                if (File.Exists(getFilePath))
                {
                    tmpFileInfo = new FileInfo(getFilePath);
                }

                if (tmpFileInfo != null)
                {
                    if (!Comparer.CheckEqualStringToFile(scriptInDB, tmpFileInfo))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("CheckIfObjectIsDifferentToFile failed with Exception:", ex);
            }
            return true;
        }

        /// <summary>
        /// General Update method for Image based on SSMS version
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        /// <param name="modifiedObject"></param>
        private void UpdateImageObjectInTreeNode(SqlConnectionStringBuilder connectionStringBuilder, NamedObject modifiedObject)
        {
            // Called from the monitor thread for each object; any failure, including those
            // rethrown by the two helpers, is logged here and stops work on this object only.
            try
            {
                ObjectMappingInfo omi = SetObjectAsModifiedInDatabaseMappingInfo(connectionStringBuilder, modifiedObject);

                if (omi == null)
                {
                    return;
                }

                TreeView objectExplorer;

                // GetObjectExplorer returns true when the service or its tree view cannot be
                // found.
                if (GetObjectExplorer(out objectExplorer))
                    return;

                UpdateImageObjectPreR2(omi, objectExplorer);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsCT::UImgObjInTN: ", ex);
                LogHelper.LogWarning(ex.StackTrace);
            }
        }

        /// <summary>
        /// Updates image in Object explorer for prevoius to SQL 2008 version
        /// of SQL Server
        /// </summary>
        /// <param name="omi">Object Mapping Info that contains object that should get updated image</param>
        ///  <param name="treeView">Object explorer</param>
        private void UpdateImageObjectPreR2(ObjectMappingInfo omi, TreeView treeView)
        {
            FieldInfo nodeTableFieldInfo = treeView.GetType().GetField("nodeTable", BindingFlags.Instance | BindingFlags.NonPublic);

            try
            {
                object oNodeTableObj = nodeTableFieldInfo.GetValue(treeView);

                // Matches nodes whose text is the schema and the name joined by a dot, such as
                // "dbo.Orders"; the whole tree is flattened on each call.
                IEnumerable<TreeNode> node = treeView.FlattenTree().Where(n => n.Text == string.Format("{0}.{1}", omi.NamedObject.Schema, omi.NamedObject.Name));

                List<TreeNode> enumerable = node.ToList();
                
                if (enumerable.Count == 0)
                {
                    return;
                }


                if (string.Equals(string.Format("{0}.{1}", omi.NamedObject.Schema, omi.NamedObject.Name), enumerable[0].Text))
                {
                    INodeInformation nodeInformation = Utility.GetService<INodeInformation>(enumerable[0]);

                    SsmsNodeContext nodeContext = new SsmsNodeContext(nodeInformation);

                    // Only the first match is examined, and it is updated only when its node
                    // context's database equals the mapping's database.
                    if (nodeContext.Database.Equals(omi.Database.DatabaseName))
                    {
                        omi.UpdateTreeNode(nodeContext,
                                              enumerable[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsCT::UIObjPreR2: ", ex);
                // Rethrown so that UpdateImageObjectInTreeNode logs it again with its stack trace;
                // OnUpdateImage has no handler, so from there the exception reaches its caller.
                throw;
            }
        }

        /// <summary>
        /// Removes unchanged object from monitor table and DatabaseMappingInformation
        /// </summary>
        /// <param name="modifiedObject">NamedObject object that is modified </param>
        /// <param name="omi">Object mapping information</param>
        /// <param name="dmi">Database mapping information</param>
        private void RemoveUnchangedObjectFromMonitoredTable(NamedObject modifiedObject, ObjectMappingInfo omi,
                                                             DatabaseMappingInfo dmi)
        {
            // Nothing is deleted while there is no cached table, because the updated list is
            // rebuilt from that table below.
            if (MonitoredTable.MonitoredDataTable == null)
            {
                return;
            }

            int omiID = dmi.GetSqlObjectID(omi.ObjectType, omi.Schema, omi.ObjectName);

            int? otherID = modifiedObject.ObjectId;

            string cmdText;
            string otherSchema = Utility.GetSqlObjType(modifiedObject.Type);
            // Single quotes are doubled before the name goes into the SQL literal, so O'Brien
            // becomes O''Brien; the type string from GetSqlObjType is inserted without that step.
            string databaseName = (dmi.DatabaseName ?? string.Empty).Replace("'", "''");
            // A row without an object id is matched by a NULL id, the database and the type.
            // Otherwise the monitor row's id is used: the second branch runs only when the
            // mapping's id equals it, so the last two branches produce the same statement.
            if (otherID == null)
            {
                cmdText = String.Format(@"DELETE FROM {0} 
                    WHERE ({1} is NULL) AND {2} = '{3}' AND {4} = N'{5}'",
                    Resource.DEDICATED_MONITOR_TABLE_FULL_NAME,
                        Resource.COL_OBJECTID,
                    Resource.COL_DATABASENAME, databaseName,
                    Resource.COL_OBJTYPE, otherSchema);
            }
            else if (omiID.Equals(otherID))
            {
                cmdText = String.Format(@"DELETE FROM {0} 
                    WHERE ({1} = {2}) AND {3} = '{4}' AND {5} = N'{6}'",
                    Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, Resource.COL_OBJECTID, omiID,
                    Resource.COL_DATABASENAME, databaseName, Resource.COL_OBJTYPE, otherSchema);
            }
            else
            {
                cmdText = String.Format(@"DELETE FROM {0} 
                    WHERE (({1} = {2}) AND {3} = '{4}' AND {5} = N'{6}')",
                    Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, Resource.COL_OBJECTID, otherID,
                    Resource.COL_DATABASENAME, databaseName, Resource.COL_OBJTYPE, otherSchema);
            }

            // The statement goes to the constructor callback together with the mapping; this class
            // does not run it.
            m_removeRowsRelatedToThisDatabaseFromMonitoredTable(dmi, cmdText);

            List<NamedObject> listOfModifiedObjects = new List<NamedObject>();

            // The list is rebuilt from the cached table and passed to ListUpdated subscribers
            // directly, without going through OnListUpdated.
            Utility.GetListOfModifiedObjects(MonitoredTable.MonitoredDataTable, listOfModifiedObjects);

            if (ListUpdated != null)
            {
                ListUpdated(listOfModifiedObjects);
            }
        }

        /// <summary>
        /// Gets treeView from objectExplorer
        /// </summary>
        /// <param name="objectExplorer">Object explorer corresponding with current version of SSMS</param>
        /// <returns>Tree view from object explorer</returns>
        private TreeView GetTreeView(IObjectExplorerService objectExplorer)
        {
            // Reads the service's non-public tree field by reflection, trying "tree" first and
            // then "objectExplorerTree"; when neither exists the result is null.
            FieldInfo treeViewFieldInfo = objectExplorer.GetType().GetField("tree",
                                                                            BindingFlags.Instance | BindingFlags.NonPublic);

            if (treeViewFieldInfo == null)
                treeViewFieldInfo = objectExplorer.GetType().GetField("objectExplorerTree",
                                                                            BindingFlags.Instance | BindingFlags.NonPublic);
            
            if (treeViewFieldInfo == null)
            {
                LogHelper.LogWarning("!!!!Getting object explorer tree failed!!!!");

                return null;
            }

            TreeView treeView = (TreeView)treeViewFieldInfo.GetValue(objectExplorer);
            return treeView;
        }

        /// <summary>
        /// Gets object explorer and treeView from it
        /// </summary>
        /// <param name="treeView">TreeView containing all database object</param>
        /// <returns>Return true if failed otherwise it return false</returns>
        private bool GetObjectExplorer(out TreeView treeView)
        {
            // The service is fetched once and kept; a null result is looked up again on the next
            // call because the field stays null.
            if (m_objectExplorer == null)
            {
                m_objectExplorer =
                    (IObjectExplorerService) ServiceCache.ServiceProvider.GetService(typeof (IObjectExplorerService));
            }

            // treeView is assigned before any return so the out parameter is always set. The
            // result is true on failure and false on success, the opposite of the usual Try
            // pattern.
            treeView = null;

            if (m_objectExplorer==null)
            {
                LogHelper.LogWarning("Getting object explorer failed!");
                return true;
            }

            treeView = GetTreeView(m_objectExplorer);

            if (treeView == null)
            {
                LogHelper.LogWarning("Getting treeView failed!");
                return true;
            }
            return false;
        }
    }
}
