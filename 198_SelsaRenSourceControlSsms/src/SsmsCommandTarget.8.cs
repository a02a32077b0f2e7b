// disable missing comments warning
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EnvDTE;
using Extensibility;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.Util;
using SelsaRen.Common.Utils;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.Ssms.MenuItems;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.Options.Internal;

using DataTable = System.Data.DataTable;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// The object for implementing an Add-in. (SSMS 2008)
    /// </summary>
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable
    {
        #region SsmsCommandTargetMembers

        /// <summary>
        /// Static, so one map is shared by all instances of the class.
        /// </summary>
        private readonly static Dictionary<string, AddInMenuItemBase> s_menus = new Dictionary<String, AddInMenuItemBase>();
        private static Task                     s_changesListener   = null;


        #region Methods

        /// <summary>
        /// Persists the monitored table when SSMS closes, keyed by server name. A table already in
        /// a DataSet is saved under that DataSet's name. A table with no DataSet is reread from
        /// Resource.DEDICATED_MONITOR_TABLE_FULL_NAME on the server of
        /// SsmsManager.InitialConnection, wrapped in a new DataSet named after the server and then
        /// saved. A missing initial connection or a missing monitor table ends the method without
        /// saving, and failures are logged and rethrown.
        /// </summary>
        private void SerializeMonitoredTableOnClosingSsms()
        {
            if (MonitoredTable.MonitoredDataTable == null) return;

            if (MonitoredTable.MonitoredDataTable.DataSet != null)
            {
                string dataSourceName = string.Empty;

                try
                {
                    //At this time data table should have only one reference
                    //to its DataSet and this DataSet should has only one reference
                    //to specified DataTable
                    dataSourceName = MonitoredTable.MonitoredDataTable.DataSet.DataSetName;
                }
                catch (Exception ex)
                {
                    SelsaRen.SourceControlTool.LogHelper.LogException("SsmsCT::OnDisconnection: DataSet is null", ex);
                    throw;
                }
                finally
                {
                    // Runs even when the catch rethrows, so saving is attempted before the
                    // exception leaves the method, with an empty name if the DataSet name was not
                    // read.
                    SerializeMonitoredTable(dataSourceName);
                }
            }
            //empty dataSource can mean that the connection of this data source is already closed
            else
            {
                try
                {
                    if (string.IsNullOrEmpty(SsmsManager.InitialConnection)) return;

                    s_monitorObjects.SetChangesListenerState(false);

                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(SsmsManager.InitialConnection);
                    // Whatever catalog the initial connection names, the queries below run in
                    // Resource.INIT_CATALOG_FOR_MONITORED_TABLE.
                    builder.InitialCatalog = Resource.INIT_CATALOG_FOR_MONITORED_TABLE;

                    using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                    {
                        if (connection.State == ConnectionState.Closed)
                        {
                            connection.Open();
                        }

                        // When the table is missing the query returns -1. When it exists no row
                        // comes back, ExecuteScalar gives null and Convert.ToInt32 turns that into
                        // 0, so only a missing table leads to the early return.
                        const string exists = @"IF NOT EXISTS ( SELECT * FROM INFORMATION_SCHEMA.TABLES 
                                    WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = '{0}') select -1";
                        string query = string.Format(exists, Resource.DEDICATED_MONITOR_TABLE_NAME);

                        using (SqlCommand command = new SqlCommand(query, connection))
                        {
                            Int32 result = Convert.ToInt32(command.ExecuteScalar());

                            // if table doesn't exists just return 
                            if (result < 0) return;
                        }

                        SqlDataAdapter adapter = new SqlDataAdapter(string.Format("SELECT * FROM {0}", Resource.DEDICATED_MONITOR_TABLE_FULL_NAME), connection);
                        DataTable temporaryMonitoredTable = new DataTable();

                        //The state of the DataTable changes from new table to unchanged for records without changes
                        adapter.Fill(temporaryMonitoredTable);

                        //reference to a new table
                        MonitoredTable.MonitoredDataTable = temporaryMonitoredTable;

                        // A DataTable can belong to just one DataSet, and Tables.Add throws for a
                        // table that already has one, so the method returns here without saving.
                        if (MonitoredTable.MonitoredDataTable.DataSet != null) return;
                        string dataSource = connection.DataSource;
                        //if server is specified as 'local' on connection, the leading '.'
                        //is replaced with the machine name, as it is shown in Object Explorer
                        if (connection.DataSource.StartsWith("."))
                        {
                            // With machine name PC1, .\SQLEXPRESS becomes PC1\SQLEXPRESS.
                            string temp = dataSource.Remove(0, 1);
                            dataSource = string.Format("{0}{1}", Environment.MachineName, temp);
                        }

                        //dataset is used during serialization and deserialization
                        System.Data.DataSet ds = new System.Data.DataSet(dataSource);
                        ds.Tables.Add(MonitoredTable.MonitoredDataTable);

                        SerializeMonitoredTable(dataSource);
                    }
                }
                catch (Exception ex)
                {
                    SelsaRen.SourceControlTool.LogHelper.LogException("SsmsCT::OnDisconnection: During serialization ", ex);
                    throw;
                }
            }
        }

        private void SerializeMonitoredTable(string serverName)
        {
            SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.SerializeMonitoredTable(MonitoredTable.MonitoredDataTable, serverName);
        }

        /// <summary>
        /// Replaces the in-memory table with the one stored for the given data source, then sets
        /// the row count and the modified-object list from it. When nothing is stored, the table
        /// becomes null and the count and list keep their earlier values.
        /// </summary>
        private void DeserializeMonitoredTable(string dataSource)
        {
            MonitoredTable.MonitoredDataTable = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.DeserializeMonitoredTable(dataSource);

            if (MonitoredTable.MonitoredDataTable == null) return;

            MonitoredTable.NumberOfRows = MonitoredTable.MonitoredDataTable.Rows.Count;

            // Update the list of modified objects after deserialization
            System.Collections.Generic.List <SelsaRen.SourceControl.SC.Cache.NamedObject> listModifiedObjects = new List<NamedObject>();
            Utility.GetListOfModifiedObjects(MonitoredTable.MonitoredDataTable, listModifiedObjects);
            s_monitorObjects.ListOfModifiedObjects = listModifiedObjects;
        }

        /// <summary>
        /// Drop the monitored table if exists.
        /// This operation is performed when user changes database mapping
        /// (e.g. there's a change from one to another database).
        /// </summary>
        private void DropMonitoredTable(DatabaseMappingInfo tempDmi)
        {
            // Only a table that sits in a DataSet is dropped. The pending-changes file is removed
            // first; if the DROP then fails, the catch below logs it. The in-memory table, row
            // count and modified list are then left as they were, since the resets are skipped.
            try
            {
                if (MonitoredTable.MonitoredDataTable == null || MonitoredTable.MonitoredDataTable.DataSet == null) return;

                //Remove pending changes file for this data table
                SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.RemoveChangesPendingFile(MonitoredTable.MonitoredDataTable);

                // The connection string comes from the given mapping, not from SsmsManager, with
                // its catalog replaced as in the closing path.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(tempDmi.ConnectionString);
                builder.InitialCatalog = Resource.INIT_CATALOG_FOR_MONITORED_TABLE;

                using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                {
                    string query = string.Format("DROP TABLE {0}", Resource.DEDICATED_MONITOR_TABLE_FULL_NAME);
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand()
                            {
                                CommandText = query,
                                Connection = connection
                            })
                    {
                        command.ExecuteNonQuery();
                    }

                    MonitoredTable.MonitoredDataTable = null;
                    MonitoredTable.NumberOfRows = 0;

                    s_monitorObjects.ListOfModifiedObjects = null;
                }
            }
            catch (Exception ex)
            {
                //Exception can happen when client's backup is restored, so monitored table doesn't exist any more
                SelsaRen.SourceControlTool.LogHelper.LogException("SsmsCT::DropMonitoredTable: ", ex);
            } 
        }

        /// <summary>
        /// Loads the stored monitored table for the data source named in the event arguments.
        /// </summary>
        private void ConnectionEstablished(object sender, SsmsManager.DataSourceEventArgs e)
        {
            DeserializeMonitoredTable(e.DataSource);
        }

        /// <summary>
        /// With blockCallingThread the logs are sent before the method returns. Otherwise the same
        /// call runs on a new background thread, which does not keep the process alive, and the
        /// method returns at once. The apartment state is copied from the caller, for example STA
        /// when called from a UI thread; it has to be set before Start, or the call would throw.
        /// </summary>
        private void SendEmail(bool blockCallingThread = false)
        {
            string logZipTitle = string.Format(CultureInfo.CurrentCulture,
                "{0} {1} Logs", ProductInfo.ProductName, ProductInfo.FormatVersion);

            LogMailer.DestinationFolder = SelsaRen.Common.Logging.Logger.LogFolder;

            if (blockCallingThread)
            {
                LogMailer.SendLogs(
                        new IntPtr(0),
                        logZipTitle,
                        new Attachment("SelsaRenSourceControlLog.zip", SelsaRen.Common.Logging.Logger.LogFolder, true)
                    );
                return;
            }

            var emailThread = new System.Threading.Thread(() =>
                            LogMailer.SendLogs(
                                    new IntPtr(0),
                                    logZipTitle,
                                    new Attachment("SelsaRenSourceControlLog.zip", SelsaRen.Common.Logging.Logger.LogFolder, true)
                                )
                        );

            emailThread.IsBackground = true;
            emailThread.SetApartmentState(System.Threading.Thread.CurrentThread.GetApartmentState());
            emailThread.Start();
        }

        /// <summary>
        /// Decides whether the action center survives a disconnect. The first space-separated word
        /// of each top-level Object Explorer node is taken as a server name, so a node text SRV1
        /// (x) gives SRV1. If nodes remain, the selected node's database is mapped and its mapped
        /// server is still among those words, nothing changes. In every other case an open action
        /// center window is closed without saving and ManageActionCenterToolbar(false) is called.
        /// </summary>
        private void DisconnectOEAfterExecute(string guid, int id, object customIn, object customOut)
        {
            var explorerService = (IObjectExplorerService)Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

            TreeView treeView = GetTreeView(explorerService);
            // Without a tree view the method ends before touching the window or toolbar.
            if (treeView == null) return;

            List<string> servers = new List<string>();
            SsmsNodeContext currentSelected = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(currentSelected.Server, currentSelected.Database);

            foreach (TreeNode count in treeView.Nodes)
            {
                string[] path = count.FullPath.Split(Convert.ToChar(" "));
                servers.Add(path[0]);
            }

            if (treeView.Nodes.Count != 0 && dmi != null && servers.Contains(dmi.ServerName))
                return;

            //close client if action window is open
            if (m_actionCenterWindow != null && m_actionCenterWindow.Visible)
            {
                m_actionCenterWindow.Close(vsSaveChanges.vsSaveChangesNo);
            }

            ManageActionCenterToolbar(false);
        }


        /// <summary>
        /// Inserts the session login and a database id into the shared users mapping table, with
        /// the VALUES list matched to the table's columns by position. When context.Database equals
        /// targetDatabase (an ordinal, case-sensitive test), the unqualified table and DB_ID() of
        /// the connection's current database are used. Otherwise the row goes to the table in
        /// targetDatabase and carries the id of context.Database. SQL errors are logged and
        /// swallowed; other exceptions propagate.
        /// </summary>
        private void WriteUserForDbMapping(SsmsNodeContext context, CurrentSession session, string targetDatabase)
        {
            string user = session.Login;

            bool sameDatabase = String.Equals(context.Database, targetDatabase);
            using (SqlConnection connection = new SqlConnection(session.ConnectionString))
            {
                string query;

                if (sameDatabase)
                {
                    query = String.Format("INSERT INTO dbo.{0} VALUES (@login, DB_ID())", Resource.SHARED_USERS_MAPPINGS_TABLE_NAME);
                }
                else
                {
                    // Doubling ']' keeps the name inside the brackets: a]b becomes [a]]b].
                    query = String.Format("INSERT INTO [{0}].dbo.{1} VALUES (@login, DB_ID(@database))",
                                          (targetDatabase ?? string.Empty).Replace("]", "]]"),
                                          Resource.SHARED_USERS_MAPPINGS_TABLE_NAME);
                }

                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // Nulls are sent as empty strings rather than as null parameter values.
                    command.Parameters.AddWithValue("@login", user ?? string.Empty);
                    if (!sameDatabase)
                    {
                        command.Parameters.AddWithValue("@database", context.Database ?? string.Empty);
                    }

                    try
                    {
                        if (connection.State == ConnectionState.Closed)
                        {
                            connection.Open();
                        }
                        command.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        SelsaRen.SourceControlTool.LogHelper.LogException("SsmsCT::WriteUserForDbMapping: ", exc);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only while the commit page is visible and the action center's active database has
        /// the same name as omi's database. On a thread-pool task each commit-page entry is mapped
        /// to its ObjectMappingInfo, and the refresh notice is requested with needsRefresh true
        /// when omi is not among them and false when it is. Nothing happens if the data source is
        /// null.
        /// </summary>
        private void ShowRefreshInfo(ObjectMappingInfo omi)
        {
            if (CommitPageWindow != null && m_actionCenter != null && CommitPageWindow.Visible)
            {
                if (m_actionCenter.ActiveDatabase.Equals(omi.Database.DatabaseName) == false)
                    return;

                Task.Factory.StartNew(new Action(() =>
                {
                    var commitPageObjectsList = m_actionCenter.GetCommitPageDatasource();

                    if (commitPageObjectsList == null)
                        return;

                    var listSelectedObjects = commitPageObjectsList.Select(cpo => omi.Database.GetObjectMapping(cpo.ObjectType, cpo.Schema, cpo.Name)).ToList();
                    var needsRefresh = !listSelectedObjects.Contains(omi);
                    m_actionCenter.ShowRefreshInfo(needsRefresh, Properties.GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                }));
            }
        }

        /// <summary>
        /// The server list is fetched into a wrapper that is then discarded; any effect lies in
        /// GetListOfServers itself.
        /// </summary>
        private static void OnGetServersRequested(object sender, EventArgs args)
        {
            ServersWrapper servers = new ServersWrapper();
            servers.GetListOfServers();
        }

        private static void OnExcludedSupportedTypesChanged(object sender, SourceControlOptionsInternal.DmiEventArgs args)
        {
            Utility.SetDbMapItemWithNewValus(args, sender);
        }

        /// <summary>
        /// Returns before the icons are updated; the task is not awaited, so its exceptions are not
        /// seen here.
        /// </summary>
        private static void OnNeedsReloadMetadata(List<SourceControlOptionsInternal.DmiEventArgs> list, EventArgs args)
        {
            // Update will be done in the background because it can take some time
            Task.Factory.StartNew(new Action(() =>
            {
                s_monitorObjects.UpdateIconsOnFilteringChanged(list);
            }));
        }
        
        #endregion

        #endregion
    }
}

// enable missing comments warning
#pragma warning restore 1591
