/*
 * Unlinks a database from source control. After an optional confirmation it deletes server
 * workspaces for Team Foundation Server or Perforce if the user agrees, resets the client path and
 * logs out, closes this database's migration-script editor windows, and deletes the local data
 * folder. It then removes the database-side framework objects: in the shared model it counts
 * shared mappings and runs generated drop scripts; otherwise it drops the DDL trigger and the
 * monitor table. Finally it clears the mapping info, caches and selection, saves options and
 * empties the action center toolbar. Exceptions in the main sequence are logged and end the
 * remaining steps, and the wait cursor is reset in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Framework;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI.UI.Controls;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Resource = SelsaRen.Common.SC.Properties.Resource;
using Process = System.Diagnostics.Process;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    /// <summary>
    /// Holds the collaborators given to the constructor; each call to
    /// InvokeRemoveLinkToSourceControl works on the database named by its context.
    /// </summary>
    internal class RemoveLinkFunctionality
    {
        #region Private/Internal Variables
        /// <summary>
        /// May be null; it is checked before its active server and database are compared.
        /// </summary>
        private readonly ActionCenter m_actionCenter;
        /// <summary>
        /// Passed to Utility.IsAcVisible when the action center shows the database being unlinked.
        /// </summary>
        private readonly object m_commitPageWnd;
        /// <summary>
        /// Enumerated by CloseMigrationScriptsWindow to find migration-script editor windows.
        /// </summary>
        private readonly EnvDTE.Windows m_windows;
        /// <summary>
        /// Called with false as the last step of a successful unlink.
        /// </summary>
        private readonly Action<bool> m_manageActionCenterToolbar;
        #endregion

        public RemoveLinkFunctionality(ActionCenter actionCenter, 
            object commitPageWindow, EnvDTE.Windows windows, 
            Action<bool> manageActionCenterToolbar)
        {
            m_actionCenter = actionCenter;
            m_commitPageWnd = commitPageWindow;
            m_manageActionCenterToolbar = manageActionCenterToolbar;
            m_windows = windows;
        }

        /// <summary>
        /// Invoke removal as a link
        /// </summary>
        /// <param name="context">Object context</param>
        /// <param name="askUser">Ask user if the link should be removed</param>
        internal void InvokeRemoveLinkToSourceControl(SsmsNodeContext context, bool askUser = false)
        {
            // Called outside the try block, so an exception while resolving the mapping goes to
            // the caller instead of being logged here; the session is taken now because the
            // mapping is removed from WrapperContainer later.
            DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
            IDatabaseInfo session = dmi.CurrentSession;

            // These copies are used for all cache removals at the end, after the mapping entry
            // itself has been removed.
            string tempServer = context.Server;
            string tempDatabase = context.Database;

            //check if user wants to continue
            if (!askUser)
            {
                // The confirmation is shown only when askUser is false; the second format argument
                // is an empty string.
                string question = StringUtility.Format(GuiStrings.SC_PROJECT_REMOVE_DATABASE_CONFIRM,
                    new object[] {tempDatabase, string.Empty});

                // Any result other than OK, including Cancel, returns before the cursor changes or
                // anything is removed.
                if (MetroMessageSC.Question(ServiceCache.MainShellWindow, question, MessageBoxButtons.OKCancel) !=
                    DialogResult.OK)
                    return;
            }

            //wait cursor before interns start
            Cursor.Current = Cursors.WaitCursor;

            // An exception in any step skips all later ones; for example, a failed logout leaves
            // the data folder, database objects and caches in place.
            try
            {
                // Read now because it decides later between shared-model cleanup and trigger/table
                // cleanup.
                DatabaseModel dmiDatabaseModel = dmi.DatabaseSCConnectionInfo.DatabaseModel;

                //get data folder to be removed
                string dataFolder = dmi.DatabaseSCConnectionInfo.SourceControlFolder;

                // Cuts the path just after the last occurrence of the database name, e.g.
                // C:\SC\Sales\Tables becomes C:\SC\Sales, so the whole database folder is deleted.
                // Matching is ordinal, so a differently cased name leaves the path unchanged.
                int i = dataFolder.LastIndexOf(dmi.DatabaseInfo.DatabaseName, StringComparison.Ordinal);
                if (i > -1)
                    dataFolder = dataFolder.Substring(0, i + dmi.DatabaseInfo.DatabaseName.Length);

                // Used below for the server workspace removal, the client path reset and the
                // logout.
                var nativeSCControl = dmi.SCSystemForDBWithoutConnection as NativeSCControl;                
                
                //if TFS or Perforce, delete workspace on server
                if (dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType.Contains("Team Foundation Server") ||
                    dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType.Contains("Perforce"))
                {
                    // Only Yes deletes the server workspace; No and Cancel both skip it, and the
                    // unlink continues.
                    if (MetroMessageSC.Question(ServiceCache.MainShellWindow,
                        GuiStrings.QUESTION_DELETE_WORKSPACES_ON_SERVER, MessageBoxButtons.YesNoCancel) ==
                        DialogResult.Yes)
                    {
                        // The source control system is opened before RemoveMapping contacts the
                        // server.
                        dmi.SourceControlSystemForDB.Open();
                        nativeSCControl.SCSystem.Implementor.RemoveMapping(dmi.SourceControlPath);
                    }
                }

                //set client local path to empty directory and logout
                nativeSCControl.SCSystem.Implementor.SetClientLocalPath(dmi.SourceControlPath, dmi.DatabaseSCConnectionInfo.ConnectionString);
                // Logout comes after the client local path is reset, so the reset still has a
                // session.
                nativeSCControl.SCSystem.Implementor.Logout();

                //close migration scripts window
                CloseMigrationScriptsWindow(dmi);

                //Delete SC folder (if TFS, should place whole server folder, from which server folder placed on server will be cleaned)
                RemoveDataFolder(dataFolder);
               
                //update action center
                if (m_actionCenter != null && m_actionCenter.ActiveServer.Equals(dmi.DatabaseInfo.ServerName) &&
                    m_actionCenter.ActiveDatabase.Equals(dmi.DatabaseInfo.DatabaseName))
                {
                    // Runs only when the action center is showing the same server and database
                    // that are being unlinked.
                    Utility.IsAcVisible(m_commitPageWnd, true, false);
                }

                // Shared model: the framework objects live in a shared database and are removed by
                // generated scripts. Otherwise, the trigger and the monitor table in the database
                // itself are dropped.
                if (dmiDatabaseModel == DatabaseModel.SharedDatabaseModel)
                {
                    //remove all framework data and stored procedures
                    bool isAdmin;
                    // The help offer appears only on the interactive path (askUser false) and only
                    // when the removal returned false.
                    if (!RemoveFrameworkDataAndObjectsInSharedModel(session, dmi, askUser, out isAdmin) && !askUser)
                    {
                        var question = GuiStrings.FAILED_TO_REMOVE_FRAMEWORK_OBJECTS_SHARED;
                        // isAdmin is false only when the permission check after a failed script
                        // run reported an error, so the permission-specific text is shown.
                        if (!isAdmin)
                            question = GuiStrings.FAILED_TO_REMOVE_FRAMEWORK_OBJECTS_SHARED_PERMS;

                        if (MetroMessageSC.Question(ServiceCache.MainShellWindow, question, MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                        {
                            try
                            {
                                // Opens the help target with the shell. If that raises
                                // Win32Exception, it retries by starting IExplore.exe with the
                                // same string as its argument.
                                Process.Start(GuiStrings.KB_FRAMEWORK_OBJECTS_PROCESS);
                            }
                            catch (Win32Exception)
                            {
                                Process.Start("IExplore.exe", GuiStrings.KB_FRAMEWORK_OBJECTS_PROCESS);
                            }
                        }
                    }
                }
                else
                {
                    //Remove database trigger
                    RemoveDatabaseTrigger(session);

                    //Drop table that monitors schema changes
                    DropMonitoredTable(dmi);
                }

                //remove cached content

                //DatabaseMappingInfo
                WrapperContainer.RemoveDatabaseMappingInfo(tempServer, tempDatabase);

                //database in Cache
                var database = new NamedObject(tempServer, tempDatabase);
                // Setting the entry to null removes this database's cached content from the shared
                // cache core.
                Utility.CacheCore[database] = null;

                Utility.DisposeCurrentSCCache(tempServer, tempDatabase);

                //remove objects nodes from hash
                if (Utility.SelectedObjects != null)
                    Utility.SelectedObjects.Clear();

                // Saves the application options after the mapping has been removed.
                ApplicationOptions.Instance.Save();

                //empty action center
                m_manageActionCenterToolbar(false);
            }
            catch(Exception ex)
            {
                // The error is only logged; the user gets no message, and later steps are skipped.
                LogHelper.LogException("SsmsCT::IRmvLToSC: ", ex);
            }
            finally
            {
                // Resets the cursor on both success and exception; the early return above happens
                // before the cursor is changed.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Closes the migration-script windows for this database without saving. For each DTE
        /// window it gets the script editor control, looks in that control's Panel children one
        /// level down for MigrationScripts controls, and closes the window when its caption
        /// contains the expected text.
        /// </summary>
        private void CloseMigrationScriptsWindow(DatabaseMappingInfo dmi)
        {
            foreach (Window window in m_windows)
            {
                Control sqlScriptControl = SsmsCommandTarget.GetEditorForScriptWindow(window);
                if (sqlScriptControl != null)
                {
                    foreach (Control control in sqlScriptControl.Controls)
                    {
                        if (control is Panel)
                        {
                            foreach (Control mScContrlol in control.Controls)
                            {
                                if (mScContrlol is MigrationScripts)
                                {
                                    MigrationScripts ms = mScContrlol as MigrationScripts;
                                    // For example, database Sales, schema dbo and object Orders
                                    // give "Migration script - Sales.dbo.Orders"; the check uses
                                    // Contains, so captions with extra text still match.
                                    string windowCaption = string.Format("Migration script - {0}.{1}.{2}",
                                        dmi.DatabaseInfo.DatabaseName, ms.Schema, ms.ObjectName);
                                    if (window.Caption.Contains(windowCaption))
                                        window.Close(vsSaveChanges.vsSaveChangesNo);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the schema-change monitor table, named by formatting a resource with the database
        /// name. It connects through the mapping's database connection string, and any failure,
        /// such as a missing table, is logged and ignored.
        /// </summary>
        private void DropMonitoredTable(DatabaseMappingInfo tempDmi)
        {
            try
            {
                var csb = new SqlConnectionStringBuilder(tempDmi.DatabaseInfo.ConnectionString);
                using (var connection = new SqlConnection(csb.ConnectionString))
                {
                    string dedicatedMonitorTable = string.Format(Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, tempDmi.DatabaseInfo.DatabaseName);

                    string script = string.Format("DROP TABLE {0}", dedicatedMonitorTable);

                    if (connection.State == ConnectionState.Closed)
                        connection.Open();

                    var sqlCommand = new SqlCommand()
                    {
                        CommandText = script,
                        Connection = connection
                    };

                    using (sqlCommand)
                        sqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("DropMonitoredTable: ",ex);
            }
        }

        /// <summary>
        /// Deletes the local source control folder. The directory's attributes are reset to Normal
        /// first, and then the helper removes it together with its read-only files; any failure is
        /// logged with the path and does not stop the unlink.
        /// </summary>
        private void RemoveDataFolder(string sourceControlPath)
        {
            try
            {
                // Setting Attributes writes to the file system, so a missing directory throws
                // here, and the exception is caught below.
                var data = new DirectoryInfo(sourceControlPath) { Attributes = FileAttributes.Normal };
                Utility.DeleteDirectoryWithReadOnlyFiles(data);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unable to delete dedicated data folder:" + sourceControlPath, ex);
            }
        }

        /// <summary>
        /// Returns true only when the generated drop scripts run without SqlException. It returns
        /// false if the mapping query fails, if no scripts are generated, or if the scripts fail.
        /// isAdmin stays true except when a permission check after a failed script run reports an
        /// error.
        /// </summary>
        private  bool RemoveFrameworkDataAndObjectsInSharedModel(IDatabaseInfo session,
            IDatabaseMappingInfo dmi, bool askUser, out bool isAdmin)
        {
            // Each entry is a database id and a database user, read from the shared users-mapping
            // table.
            var dbUserMappings = new List<Tuple<int, string>>();
            isAdmin = true;
            bool isOnlyDatabaseInSharedModel = false;
            bool isOnlyOtherDatabaseInSharedModel = false;
            bool isNotOnlyOtherDatabaseInSharedModel = false;

            using (var connection = new SqlConnection(session.ConnectionString))
            {
                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                Tuple<bool, bool, bool> howManyDbsAreInSharedModel;
                using (var sqlCommand =
                    new SqlCommand("SELECT DB_ID(@databaseName)", connection))
                {
                    // A null database name is sent as an empty string.
                    sqlCommand.Parameters.AddWithValue("@databaseName", session.DatabaseName ?? string.Empty);
                    try
                    {
                        int dbId = Convert.ToInt32(sqlCommand.ExecuteScalar());
                        sqlCommand.Parameters.Clear();
                        // On the interactive path the table is queried directly. Otherwise the
                        // query is guarded by OBJECT_ID, so a missing table returns no rows
                        // instead of an error.
                        if (!askUser)
                            sqlCommand.CommandText =
                                string.Format(@"SELECT * FROM 
									{0}.{1}.{2}",
                                    dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects,
                                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME);
                        else
                            sqlCommand.CommandText = string.Format("IF OBJECT_ID(N'{0}.{1}.{2}') IS NOT NULL SELECT * FROM {3}.{1}.{2}",
                                    dmi.DatabaseForSystemObjectsWithoutSquareBrackets,
                                    Resource.SHARED_SCHEMA_NAME, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME, (dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects));

                        SqlDataReader reader = sqlCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Casts the database-id column to int and the user column to
                                // string.
                                dbUserMappings.Add(new Tuple<int, string>((int)reader[Resource.COL_DATABASE_ID],
                                    (string)reader[Resource.COL_DATABASE_USER]));
                            }
                        }
                        reader.Close();
                        int noOfDbsInSharedModel = 0;
                        int noOfDbsInSharedModelIfRemoved = 0;
                        // Counts rows for the current database id and all rows. For example, with
                        // rows (5,a), (5,b), (7,c) and dbId 5, the counts are 2 and 3.
                        foreach (var dbUserMapping in dbUserMappings)
                        {
                            if (dbUserMapping.Item1 == dbId) //no of dbs that are used in shared mode
                                noOfDbsInSharedModel++;
                            noOfDbsInSharedModelIfRemoved++;
                        }
                        
                        //database has only one mapping as a shared db
                        if (noOfDbsInSharedModelIfRemoved == 1) 
                            isOnlyDatabaseInSharedModel = true; 
                        else if (noOfDbsInSharedModel == 1)//automapping is used more than once. one db left in shared model, once current is removed
                            isOnlyOtherDatabaseInSharedModel = true; 
                        else if (noOfDbsInSharedModel > 1) //automapping is used more than once. no dbs left in shared mode
                            isNotOnlyOtherDatabaseInSharedModel = true; 

                        // Tuple order is (isNotOnlyOther, isOnlyOther, isOnlyDatabase), as passed
                        // to the script generator.
                        howManyDbsAreInSharedModel = new Tuple<bool, bool, bool>(isNotOnlyOtherDatabaseInSharedModel,
                            isOnlyOtherDatabaseInSharedModel, isOnlyDatabaseInSharedModel);
                    }
                    catch (SqlException ex)
                    {
                        // Returns before isAdmin can change, so the caller shows the
                        // non-permission failure text.
                        LogHelper.LogException("RemoveFrameworkDataAndObjectsInSharedModel failed while checking for for user mapping: ", ex);
                        return false;
                    }
                }

                // Treated as the old-server case when the SMO-reported major version is 10 or
                // lower; this connection uses Microsoft.Data.SqlClient, while the rest of the file
                // uses System.Data.SqlClient.
                bool is2000 = new Server(new Microsoft.SqlServer.Management.Common.ServerConnection(
                    new Microsoft.Data.SqlClient.SqlConnection(session.ConnectionString))).Version.Major <= 10 ? true : false;

                List<string> cmds = DropFrameworkObjectsShared.GenerateRemoveLinkScripts(session,
                                                                                        dmi, howManyDbsAreInSharedModel,
                                                                                        is2000);
                // No scripts means nothing can be removed, which is reported as a failure.
                if (cmds == null)
                    return false;

                var data = new SqlDataContext(session.ConnectionString);

                try
                {
                    data.ExecuteNonQuery(cmds,true);
                    return true;
                }
                catch (SqlException)
                {
                    //detect if regular or admin permissions needed
                    var checkPerms = new CheckPermissions(session, dmi.ScConnectionInfo.ScConnectionInfo.IsAzure, string.Empty);
                    // A non-empty error string from the shared-permissions check means the current
                    // login lacks the needed permissions.
                    string permError = checkPerms.CheckSharedPermissions();
                    if (!string.IsNullOrEmpty(permError))
                        isAdmin = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// Drops the database-scoped DDL trigger named by the resource, but only if sys.triggers
        /// lists it with parent_class 0. SqlException is logged and ignored; other exceptions go to
        /// the caller's catch.
        /// </summary>
        private  void RemoveDatabaseTrigger(IDatabaseInfo session)
        {
            //Set the command and connection.
            string cmdText = string.Format(@"IF EXISTS (SELECT * FROM sys.triggers
                                    WHERE parent_class = 0 AND name = '{0}')
                                    DROP TRIGGER {0}
                                    ON DATABASE;", Resource.DB_MONITOR_TRIGGER);

            using (var conn = new SqlConnection(session.ConnectionString))
            {
                using (var comm = new SqlCommand(cmdText, conn))
                {
                    try
                    {
                        if (conn.State == ConnectionState.Closed)
                            conn.Open();

                        comm.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        LogHelper.LogException("SsmsCT::RemoveDatabaseTrigger: ",ex);
                    }
                }
            }
        }

    }
}
