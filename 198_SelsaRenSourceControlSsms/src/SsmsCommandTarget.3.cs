/*
 * Drives the add-in's source control commands for a database or object selected in SQL Server
 * Management Studio. It links a database to source control through a wizard and unlinks it again,
 * which includes removing its monitoring objects. It also starts check-in and check-out, and shows
 * an object's checkout state in the script editor's status bar. These methods share state through
 * `WrapperContainer` (database mappings), `Utility.CacheCore` (per-object status),
 * `MonitoredTable` and `s_monitorObjects` (tracked changes), and the `Initializer`, which is
 * started and stopped around long operations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using SelsaRen.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.SourceControl.Ssms.IdeIntegration;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Helpers;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.Common;

using Microsoft.VisualStudio.CommandBars;
using SqlObjClass = SelsaRen.Common.Scripting.SqlObjClass;
using SelsaRen.SourceControl.Ssms.Initializer;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.MonitorObjects;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Properties;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// The object for implementing an Add-in.
    /// </summary>
    /// <seealso class='IDTExtensibility2' />
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable
    {
        /// <summary>
        /// Invokes the link database to source control.
        /// </summary>
        /// <param name="context"></param>
        private void InvokeLinkDatabaseToSourceControl(SsmsNodeContext context)
        {
            // The finally block stops the Initializer on every exit path. Only InternalException
            // is caught, so any other exception is not handled here and propagates after finally
            // has run.
            try
            {
                // Started here and stopped either just before the wizard dialog opens or in
                // finally, so it never stays running when the method leaves.
                Initializer.Initializer.Start();
                DbTypeToFileNameMap map;

                // A null mapping means the database is not linked yet; otherwise the wizard
                // reopens with the existing link's settings.
                var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

                ScConnectionInfo scConnectionInfo;

                if (dmi == null)
                {
                    // Unlinked database: preselect the last connection used in the wizard and
                    // start from an empty type-to-file map.
                    scConnectionInfo = ApplicationOptions.Instance.Internal.SourceControlInternal.LastWizardConnection;
                    map = new DbTypeToFileNameMap();
                }
                else
                {
                    // Already linked: reuse the stored connection and map so the wizard shows the
                    // current configuration.
                    scConnectionInfo = dmi.DatabaseSCConnectionInfo;
                    map = dmi.Map;
                }

                CurrentSession session = new CurrentSession(context.Server, context.Database, context.IntegratedSecurity,
                                                            context.UserName, context.Password);

                // The documents folder must exist before it becomes the folder picker's initial
                // directory.
                if (!Directory.Exists(Helper.DocumentsFolder))
                {
                    Directory.CreateDirectory(Helper.DocumentsFolder);
                }
                
                MapFolders.InitialDirectory = Helper.DocumentsFolder;

                // The commit page is hidden so it does not stay visible while the wizard is open.
                if ((CommitPageWindow != null) && (CommitPageWindow.Visible))
                {
                    CommitPageWindow.Visible = false;
                }

                // Gets the bracketed project name found on the database's monitor trigger, or an
                // empty string when there is none; it is passed into the wizard.
                string projName = CheckIfDbIsAlreadyInSharedModel(context, session);

                // The wizard is disposed when the using block ends, after its layout has been
                // saved.
                using (SourceControlWizard wizardForm = new SourceControlWizard(map, false, session, true, projName, false))
                {
                    // Restores the saved window layout; SaveForm below stores it again whether or
                    // not the wizard was accepted.
                    LayoutStorage.Instance.LoadForm(wizardForm);
                    wizardForm.Icon = Resource.SourceControl;
                    wizardForm.ShowIcon = true;

                    wizardForm.SetSelectProjectHelpLink(
                        HelpStrings.SC_WIZARD_SETTING_UP);

                    wizardForm.SetSelectDriverPageHelpLink(
                        HelpStrings.SC_WIZARD_SETTING_UP,
                        HelpStrings.SC_WIZARD_SETTING_UP,
                        HelpStrings.SC_WIZARD_SETTING_UP,
                        HelpStrings.SC_WIZARD_SETTING_UP);

                    wizardForm.SetLoginPageHelpLink(
                        HelpStrings.SC_WIZARD_SETTING_UP,
                        HelpStrings.SC_WIZARD_SETTING_UP,
                        HelpStrings.SC_WIZARD_SETTING_UP,
                        HelpStrings.SC_WIZARD_SETTING_UP);

                    wizardForm.SetMappingPageHelpLink(
                        HelpStrings.SC_WIZARD_MAPPINGS);

                    wizardForm.SetConfirmMappingPageHelpLink(
                        HelpStrings.SC_WIZARD_MAPPINGS);

                    // Objects are scripted to files through ScriptFunction, which drops the
                    // existence check from each CREATE script.
                    wizardForm.ScriptFileFunction = ScriptFunction;
                    wizardForm.SupportedTypes = ScConnectionInfoEx.SupportedObjectTypes;
                    wizardForm.ShowSelectorInMapFolders = false;
                    // Parses the option string without regard to case; a value that is not an
                    // OptionalAction name makes Enum.Parse throw ArgumentException.
                    wizardForm.ScriptEncryptedObjects =
                        (OptionalAction)Enum.Parse(typeof(OptionalAction), ApplicationOptions.Instance.Public.SourceControlPublic.ScriptEncryptedObject, true);

                    wizardForm.SelectedConnection = scConnectionInfo;
                    wizardForm.RecentConnections = ApplicationOptions.Instance.Internal.SourceControlInternal.RecentWizardConnections;

                    // Keeps only the part after the first backslash, e.g. "HOST\SQL01" becomes
                    // "SQL01"; a name without a backslash is used whole. For database "Sales" this
                    // gives DATA_FOLDER\SQL01\Sales under the settings folder.
                    string temp = context.Server;
                    if (temp.Contains(@"\"))
                    {
                        var pos = temp.IndexOf(@"\", StringComparison.Ordinal);
                        temp = temp.Substring(pos + 1);
                    }
                    string dataFolder = Path.Combine(DATA_FOLDER, temp + "\\" + context.Database);
                    string dataPath = Path.Combine(LogHelper.GetSettingsFolder(), dataFolder);

                    wizardForm.DataDirectory = dataPath;

                    // The Initializer is stopped before the modal dialog opens so it is not
                    // running while the user works in the wizard.
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    // Only OK stores the connection and mapping. On cancel, layout, options and
                    // the toolbar are still saved or updated below.
                    if (DialogResult.OK == wizardForm.ShowDialog(ServiceCache.MainShellWindow))
                    {
                        // Remembered so the next wizard run preselects these connections.
                        ApplicationOptions.Instance.Internal.SourceControlInternal.RecentWizardConnections = wizardForm.RecentConnections;
                        
                        ApplicationOptions.Instance.Internal.SourceControlInternal.LastWizardConnection = wizardForm.SelectedConnection;

                        // A new link creates and registers a mapping. A relink updates the
                        // existing one in place and sets the per-database source control system to
                        // null, so no instance built from the old connection is kept.
                        if (dmi == null)
                        {
                            ScConnectionInfoEx scConnInfo = new ScConnectionInfoEx(wizardForm.SelectedConnection, wizardForm.Map);
                            dmi = new DatabaseMappingInfo(session.ServerName, session.DatabaseName, scConnInfo);
                            WrapperContainer.AddDatabaseMappingInfo(dmi);
                        }
                        else
                        {
                            dmi.Map = wizardForm.Map;
                            dmi.ScConnectionInfo.ScConnectionInfo = wizardForm.SelectedConnection;
                            dmi.SourceControlSystemForDB = null;
                        }

                        // Refreshes the visible nodes, then creates the change monitor for the
                        // chosen database model, then opens the commit page for the newly linked
                        // database.
                        dmi.UpdateVisibleChildNodes(context);

                        CreateTriggerMonitorOnDatabase(context, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects); 

                        PrepareAndShowCommitPage(dmi, false, false, false, true);
                    }

                    LayoutStorage.Instance.SaveForm(wizardForm);
                    ApplicationOptions.Instance.Save();

                    // Called with true after a link; the unlink path calls it with false.
                    ManageActionCenterToolbar(true);
                }
            }
            catch (InternalException ie)
            {
                LogHelper.LogException(ie);
            }
            finally
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Connects through SMO with the session's connection string and takes the first DDL
        /// trigger in the database whose name equals the monitor trigger name. If that trigger has
        /// the description extended property, returns the text between the first '[' and the next
        /// ']'. Returns an empty string when there is no such trigger, no such property, or no
        /// bracketed text.
        /// </summary>
        private string CheckIfDbIsAlreadyInSharedModel(SsmsNodeContext context, CurrentSession session)
        {
            ServerConnection sqlConnection = new ServerConnection(new SqlConnection(session.ConnectionString));
            Server server = new Server(sqlConnection);
            bool triggerExists = false;
            ExtendedPropertyCollection properties = null;    
            
            // Only the first matching trigger matters; the loop stops after it.
            foreach (DatabaseDdlTrigger trigger in
                (from DatabaseDdlTrigger trigger in server.Databases[context.Database].Triggers
                 where trigger.Name.Equals(Common.SC.Properties.Resource.DB_MONITOR_TRIGGER)
                 select trigger))
            {
                triggerExists = true;
                properties = trigger.ExtendedProperties;

                break;
            }

            string originalSCDb = string.Empty; 
            if (triggerExists)
            {
                var descriptionExtendedProp = properties[EXTENDED_PROP_DESC_TRIGGER];
                
                if (descriptionExtendedProp != null)
                {
                    // Lookbehind and lookahead exclude the brackets, and the lazy match stops at
                    // the first ']', e.g. "model of [ProjA] in [X]" gives "ProjA".
                    originalSCDb = Regex.Match(descriptionExtendedProp.Value.ToString(), "(?<=\\[).+?(?=\\])").Value;
                }
            }

	        return originalSCDb;
        }

        /// <summary>
        /// Used as the wizard's script-writer callback; it turns off the existence check on the
        /// object's formatter before writing the CREATE script to the stream.
        /// </summary>
        private static void ScriptFunction(ISqlObject sqlObject, StreamWriter writer)
        {
            //Do not include IF EXISTS scripting
            sqlObject.Formater.Options.CheckForExistence = false;
            sqlObject.ScriptCreate(writer);
        }

        /// <summary>
        /// Invokes the remove link to source control.
        /// </summary>
        /// <param name="context"></param>
        private void InvokeRemoveLinkToSourceControl(SsmsNodeContext context)
        {
            // Asks for confirmation, then undoes the link. It can remove the server-side workspace
            // mapping, logs out, deletes the local data folder and removes the trigger or
            // framework objects. It then unregisters the mapping, clears caches and drops the
            // monitored table when no other dedicated database on the server is still linked.
            DatabaseMappingInfo dmi;
            dmi = WrapperContainer.GetDatabaseMapping(context);

            string server = context.Server;
            string database = context.Database;

            // Any answer other than Yes returns before anything is changed or listening is turned
            // off.
            string message = StringUtility.Format(GuiStrings.SC_PROJECT_REMOVE_DATABASE_CONFIRM, database, string.Empty);
            if (Messages.ShowQuestion(ServiceCache.MainShellWindow, message) != DialogResult.Yes)
            {
                return;
            }

            // Change listening is turned off while the link and its monitor objects are removed.
            // It is turned back on near the end of the try block, or in the catch block on failure.
            s_monitorObjects.SetChangesListenerState(false);

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Looks the mapping up again only if the first lookup gave null.
                dmi = dmi ?? WrapperContainer.GetDatabaseMapping(context);

                DatabaseModel dbMapping = dmi.DatabaseSCConnectionInfo.DatabaseModel;

                string dataDirectory = dmi.DatabaseSCConnectionInfo.SourceControlFolder;
                // Cuts the source control folder after the first occurrence of the database name,
                // e.g. "C:\SC\Data\SQL01\Sales\Objects" with "Sales" gives
                // "C:\SC\Data\SQL01\Sales". The match is ordinal and case-sensitive; without a
                // match the whole path is kept.
                var pos = dataDirectory.IndexOf(dmi.DatabaseName, StringComparison.Ordinal);
                if (pos > -1)
                {
                    dataDirectory = dataDirectory.Substring(0, pos + dmi.DatabaseName.Length);
                }

                // The `as` cast gives null when the system is not a NativeSCControl.
                NativeSCControl scsdwc = (dmi.SCSystemForDBWithoutConnection as NativeSCControl);

                // The workspace question is asked only when the connection's source control type
                // contains one of these two names. The database's system is opened before the
                // mapping for its local path is removed.
                if ((dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType.Contains("Team Foundation Server")) || (dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType.Contains("Perforce")))
                {
                    if (Messages.ShowQuestion(ServiceCache.MainShellWindow, GuiStrings.QUESTION_DELETE_WORKSPACES_ON_SERVER) == DialogResult.Yes)
                    {
                        dmi.SourceControlSystemForDB.Open();
                        scsdwc.SCSystem.Implementor.RemoveMapping(dmi.LocalPath);
                    }
                }

                // Points the client at this mapping's local path and connection before logging
                // out.
                scsdwc.SCSystem.Implementor.SetClientLocalPath(dmi.LocalPath, dmi.DatabaseSCConnectionInfo.ConnectionString);
                scsdwc.SCSystem.Implementor.Logout();

                RemoveDataFolder(dataDirectory);

                // Hides the commit page only if the action center is currently showing this server
                // and database.
                if ((m_actionCenter != null) && m_actionCenter.ActiveServer.Equals(dmi.ServerName) &&
                    m_actionCenter.ActiveDatabase.Equals(dmi.DatabaseName))
                {
                    if (CommitPageWindow.Visible) CommitPageWindow.Visible = false;
                }

                // Shared model: framework objects are removed from the database that holds system
                // objects. Dedicated model: the database trigger is dropped and this database's
                // rows are removed from the dedicated monitor table.
                if (dbMapping == DatabaseModel.Shared)
                {
                    RemoveFrameworkObjectsInSharedModel(context, dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects);
                }
                else
                   {
                       RemoveDatabaseTrigger(context);

                       // Single quotes in the database name are doubled for the SQL literal, e.g.
                       // O'Brien becomes O''Brien.
                       string command = string.Format("DELETE FROM {0} WHERE {1} = '{2}'",
                                                Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, Common.SC.Properties.Resource.COL_DATABASENAME,
                                                database == null ? null : database.Replace("'", "''"));
                    
                       // Deletes the rows and reloads the whole monitor table into MonitoredTable,
                       // so the list built next reflects the deletion.
                       RemoveRowsRelatedToThisDatabaseFromMonitoredTable(dmi, command);

                       List<NamedObject> objNameList = new List<NamedObject>();
                       // Rebuilds the list of modified objects from the reloaded table and passes
                       // it to the change monitor.
                       Utility.GetListOfModifiedObjects(MonitoredTable.MonitoredDataTable, objNameList);
                       s_monitorObjects.OnListUpdated(objNameList);

                       string server1;
                       // A leading "." (local server) is replaced by the machine name, e.g.
                       // ".\SQLEXPRESS" on machine PC1 becomes "PC1\SQLEXPRESS"; the table is
                       // serialized under that name.
                       if (dmi.ServerName.StartsWith("."))
                       {
                           string temp = dmi.ServerName.Remove(0, 1);
                           
                           server1 = string.Format("{0}{1}", Environment.MachineName, temp);
                       }
                       else
                       {
                           server1 = dmi.ServerName;
                       }
                    SerializeMonitoredTable(server1);
                   }
                

                // remove mapping from database mapping
                WrapperContainer.RemoveDatabaseMappingInfo(server, database);

                // removes from Utility.CacheCore the removed database
                NamedObject noCache = new NamedObject(server, database);
                // Clears this database's status entry and disposes its source control cache so no
                // stale status stays behind after unlinking.
                Utility.CacheCore[noCache] = null;
                Utility.DisposeCurrentSCCache(server, database);

                if (Utility.SelectedObjects != null)
                {
                    Utility.SelectedObjects.Clear();
                }

                // The mapping for this database was removed above, so only other dedicated
                // databases on the same server name (exact, case-sensitive comparison) are
                // collected.
                List<string> dbFromServerList = new List<string>();
                // Will check if is any other database mapped to this server
                foreach (KeyValuePair<string, DatabaseMappingInfo> d in WrapperContainer.MappedDatabases)
                {
                    if ((d.Value.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated) && (d.Value.ServerName.Equals(server)))
                    {
                        dbFromServerList.Add(server);
                    }
                }

                //if no other dedicated dbs from this server are mapped drop the monitored table
                if (!dbFromServerList.Contains(server))
                {
                    // The shared monitored table is dropped only when no other dedicated database
                    // on this server is still linked.
                    DropMonitoredTable(dmi);
                }

                // Turns change listening back on now that removal is done, before options are
                // saved.
                SetChangesListenerState(true);
                ApplicationOptions.Instance.Save();

                ManageActionCenterToolbar(false);
            }
            catch (Exception e)
            {
                // Errors are logged and listening is turned back on. Steps completed before the
                // failure are not rolled back.
                LogHelper.LogException("SsmsCT::IRmvLToSC: ", e);
                SetChangesListenerState(true);
            }
            finally
            {
                // The wait cursor is reset on every exit, including after an error.
                Cursor.Current = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Opens a connection to the mapped database by overriding the initial catalog and runs the
        /// given command. It then reloads every row of the dedicated monitor table, with key
        /// schema, into MonitoredTable along with its row count. Any exception is only logged, and
        /// MonitoredTable keeps its previous value if the failure comes before the assignment.
        /// </summary>
        private static void RemoveRowsRelatedToThisDatabaseFromMonitoredTable(DatabaseMappingInfo dmi, string commandText)
        {
            try
            {
                var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(dmi.ConnectionString);
                
                sqlConnectionStringBuilder.InitialCatalog = dmi.DatabaseName;

                using (SqlConnection myConnection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
                {
                    string myCommandText = commandText;

                    // A newly created connection is closed, so it is always opened here.
                    if (myConnection.State == ConnectionState.Closed)
                    {
                        myConnection.Open();
                    }

                    using (SqlCommand myCommand = new SqlCommand())
                    {
                        myCommand.CommandText = myCommandText;
                        myCommand.Connection = myConnection;
                        myCommand.ExecuteNonQuery();
                    }

                    // Selects the fourteen monitor columns explicitly so the command builder and
                    // the cached table share the same schema.
                    SqlDataAdapter myDataAdapter = new SqlDataAdapter(String.Format(@"SELECT {0}, {1}, {2}, {3}, {4}, {5}, 
                                            {6}, {7}, {8}, {9}, {10},
                                            {11}, {12}, {13} FROM {14}",
                                                                                    Common.SC.Properties.Resource.COL_ID,
                                                                                    Common.SC.Properties.Resource.COL_OBJECTID,
                                                                                    Common.SC.Properties.Resource.COL_POSTTIME,
                                                                                    Common.SC.Properties.Resource.COL_DATABASE_USER,
                                                                                    Common.SC.Properties.Resource.COL_EVENT,
                                                                                    Common.SC.Properties.Resource.COL_SCHEMANAME,
                                                                                    Common.SC.Properties.Resource.COL_DATABASENAME,
                                                                                    Common.SC.Properties.Resource.COL_OBJNAME,
                                                                                    Common.SC.Properties.Resource.COL_OBJTYPE,
                                                                                    Common.SC.Properties.Resource.COL_NEWOBJNAME,
                                                                                    Common.SC.Properties.Resource.COL_PARENTOBJNAME,
                                                                                    Common.SC.Properties.Resource.COL_PARENTOBJTYPE,
                                                                                    Common.SC.Properties.Resource.COL_TSQL,
                                                                                    Common.SC.Properties.Resource.COL_XMLEVENT,
                                                                                    Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME
                                                                          ), myConnection);

                    // The builder derives update and insert commands from the SELECT; generating
                    // the update command needs a key column in the result, otherwise it throws and
                    // the catch only logs it.
                    SqlCommandBuilder myCommandBuilder = new SqlCommandBuilder(myDataAdapter);

                    try
                    {
                        myDataAdapter.UpdateCommand = myCommandBuilder.GetUpdateCommand();
                        myDataAdapter.InsertCommand = myCommandBuilder.GetInsertCommand();
                    
                        DataTable dataTable = new DataTable();
                        // AddWithKey copies the primary key into the DataTable so rows can be
                        // found and updated by key.
                        myDataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                        // Filling datatable via database adapter
                        myDataAdapter.Fill(dataTable);
                        // A freshly filled table belongs to no DataSet, so it is wrapped in one
                        // named after the data source, with a leading "." replaced by the machine
                        // name.
                        if (dataTable.DataSet == null)
                        {
                            string dSource = myConnection.DataSource;
                            if (myConnection.DataSource.StartsWith("."))
                            {
                                string temp = dSource.Remove(0, 1);
                                dSource = string.Format("{0}{1}", Environment.MachineName, temp);
                            }

                            DataSet dataSet = new DataSet(dSource);
                            dataSet.Tables.Add(dataTable);
                        }
                        MonitoredTable.MonitoredDataTable = dataTable;
                        // The row count is cached next to the table.
                        MonitoredTable.NumberOfRows = MonitoredTable.MonitoredDataTable.Rows.Count;
                    }
                    finally
                    {
                        myCommandBuilder.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException("SsmsCT::RRRelToThisDbFMonT: ", e);
            }

        }

        /// <summary>
        /// Replaces the change monitor's list of modified objects with the given list.
        /// </summary>
        private void UpdateList(List<NamedObject> listofmodifiedobjects)
        {
            s_monitorObjects.ListOfModifiedObjects = listofmodifiedobjects;
        }

        /// <summary>
        /// Returns null for a missing window or a non-SQL document; otherwise finds the script
        /// editor control under the main window handle by the window's caption.
        /// </summary>
        private Control GetEditorForScriptWindow(Window scriptWindow)
        {
            if (scriptWindow == null || !IsSqlDocument(scriptWindow.Document))
                return null;

            IntPtr hwnd = new IntPtr(m_dte.MainWindow.HWnd);
            string wndTitle = scriptWindow.Caption;
            return SsmsIntegrationUtils.FindScriptEditor(hwnd, wndTitle);
        }

        /// <summary>
        /// The overloads chain together: the active window is mapped to a node context, the context
        /// to an ObjectMappingInfo, and only that last form updates the status bar.
        /// </summary>
        private void UpdateSCStatusBar()
        {
            UpdateSCStatusBar(m_tracker.GetMappedObject(m_dte.ActiveWindow));
        }

        private void UpdateSCStatusBar(SsmsNodeContext context)
        {
            UpdateSCStatusBar(WrapperContainer.GetObject(context));
        }

        private void UpdateSCStatusBar(ObjectMappingInfo omi)
        {
            // Nothing is shown for an unmapped object or when no document is active.
            if (omi == null)
                return;

            if (m_dte.ActiveDocument == null)
                return;

            // Try to update the status bar of an SQL Server 2008 script window
            // (which is actually a Visual Studio window)...
            StatusStrip statusStrip = GetStatusStrip2008FromScriptEditor() as StatusStrip;
            if (statusStrip != null)
            {
                ToolStripItem item = null;
                foreach (ToolStripItem i in statusStrip.Items)
                {
                    object itemTag = i.Tag;
                    string str = itemTag as string;
                    // The "SelsaRen" tag marks this add-in's own item, so repeated updates reuse
                    // it instead of adding duplicates.
                    if ((str != null) && (string.Compare("SelsaRen", str, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        item = i;
                        break;
                    }
                }

                // On first use the item is created and placed first, with a separator after it.
                if (item == null)
                {
                    item = statusStrip.Items.Add(GetTextForStatusBar(omi));
                    item.Tag = "SelsaRen";
                    item.AutoSize = true;
                    item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    statusStrip.Items.Insert(0, item);
                    statusStrip.Items.Insert(1, new ToolStripSeparator());
                }
                // Tooltip, text and image are refreshed on every call, so the item follows status
                // changes.
                item.ToolTipText = GetTextForStatusBarTooltip(omi);
                item.Text = GetTextForStatusBar(omi);
                item.Image = omi.GetNodeImage();
                return;
            }
            // else... try to update the status bar of an SQL Server 2005 script window...
            StatusBar statusBar = GetStatusBar2005FromScriptEditor() as StatusBar;
            // Same search by tag as above, but over StatusBar panels; a new panel is inserted at
            // index 0.
            if (statusBar != null)
            {
                StatusBarPanel panel = null;
                foreach (StatusBarPanel p in statusBar.Panels)
                {
                    object itemTag = p.Tag;
                    string str = itemTag as string;
                    if ((str != null) && (string.Compare("SelsaRen", str, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        panel = p;
                        break;
                    }
                }
                if (panel == null)
                {
                    panel = new StatusBarPanel {Text = GetTextForStatusBar(omi)};
                    statusBar.Panels.Insert(0, panel);
                    panel.Tag = "SelsaRen";
                    panel.AutoSize = StatusBarPanelAutoSize.Contents;
                    panel.BorderStyle = StatusBarPanelBorderStyle.Raised;
                }
                panel.ToolTipText = GetTextForStatusBarTooltip(omi);
                panel.Text = GetTextForStatusBar(omi);
                panel.Icon = omi.GetNodeImageAsIcon();
            }
        }

        /// <summary>
        /// Reads the cached status for the object; a missing cache entry or a status other than the
        /// three listed gives an empty string. A CheckedOut status includes the user taken from the
        /// object's source control item; CheckedOutExclusive shows no user.
        /// </summary>
        private string GetTextForStatusBar(ObjectMappingInfo omi)
        {
            string text = string.Empty;

            var status = Utility.CacheCore[omi.NamedObject];

            if (status == null)
            {
                return text;
            }

            MappedStatus cos = status.CheckoutStatus;
            switch (cos)
            {
                case MappedStatus.CheckedIn:
                    text = "Checked in";
                    break;
                case MappedStatus.CheckedOut:
                    text = StringUtility.Format("Checked out by {0}", omi.SourceControlItemForSCE.CheckedOutBy);
                    break;
                case MappedStatus.CheckedOutExclusive:
                    text = "Checked out";
                    break;
            }
            return text;
        }

        /// <summary>
        /// Builds the same status line as the status bar text plus a line with the repository path.
        /// Without a cache entry the result is empty, with no path line.
        /// </summary>
        private string GetTextForStatusBarTooltip(ObjectMappingInfo omi)
        {
            StringBuilder sb = new StringBuilder();

            var status = Utility.CacheCore[omi.NamedObject];

            if (status == null)
            {
                return sb.ToString();
            }

            MappedStatus cos = status.CheckoutStatus;
            switch (cos)
            {
                case MappedStatus.CheckedIn:
                    sb.AppendLine("Checked in");
                    break;
                case MappedStatus.CheckedOut:
                    sb.AppendLine(StringUtility.Format("Checked out by {0}", omi.SourceControlItemForSCE.CheckedOutBy));
                    break;
                case MappedStatus.CheckedOutExclusive:
                    sb.AppendLine("Checked out");
                    break;
            }
            sb.AppendLine(StringUtility.Format("Source control path: {0}", omi.RepositoryPath));
            return sb.ToString();
        }

        /// <summary>
        /// Returns the first StatusStrip directly inside the active document's script editor, or
        /// null when there is no document, no editor or no strip.
        /// </summary>
        internal Control GetStatusStrip2008FromScriptEditor()
        {
            Control statusStrip = null;
            if (m_dte.ActiveDocument != null)
            {
                Control scriptEditor = GetEditorForScriptWindow(m_dte.ActiveDocument.ActiveWindow);
                if (scriptEditor != null)
                {
                    statusStrip = FindControlInCollection<StatusStrip>(scriptEditor.Controls);
                }
            }
            return statusStrip;
        }

        /// <summary>
        /// Same as the StatusStrip search, but for the older StatusBar control; the result is null
        /// in the same cases.
        /// </summary>
        internal Control GetStatusBar2005FromScriptEditor()
        {
            Control statusStrip = null;
            if (m_dte.ActiveDocument != null)
            {
                Control scriptEditor = GetEditorForScriptWindow(m_dte.ActiveDocument.ActiveWindow);
                if (scriptEditor != null)
                {
                    statusStrip = FindControlInCollection<StatusBar>(scriptEditor.Controls);
                }
            }
            return statusStrip;
        }

        /// <summary>
        /// Searches only the direct children and returns the first control of type T, or null if
        /// none matches.
        /// </summary>
        private T FindControlInCollection<T>(Control.ControlCollection collection) where T : Control
        {
            foreach (Control ctrl in collection)
            {
                T strip = ctrl as T;
                if (strip != null)
                    return strip;
            }
            return null;
        }

        /// <summary>
        /// Stores the context in m_objName and opens the commit page for the mapped database. Any
        /// error is logged and shown as a warning, and the Initializer is stopped in every case.
        /// </summary>
        private void InvokeCheckIn(SsmsNodeContext context)
        {
            try
            {
                Initializer.Initializer.Start();
                Initializer.Initializer.Text = GuiStrings.INITIALIZING;

                m_objName = context;

                DatabaseMappingInfo dbmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

                PrepareAndShowCommitPage(dbmi, false, false, true, false);

            }
            catch (Exception e)
            {
                LogHelper.LogException("Exception in InvokeCheckIn", e);
                // Puts the detail on its own line, e.g. "Failed with message X" becomes "Failed
                // with message: " followed by a line break and " X".
                string message = e.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, message, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }

        private void InvokeCheckOut(SsmsNodeContext context)
        {
            try
            {
                string database = context.Database;
                string userName = context.UserName;
                CurrentSession session = new CurrentSession(context.Server, database, context.IntegratedSecurity,
                                                            userName, context.Password);
                // Not edited: proceed if the object is not checked out, or if it is checked out by
                // another user and the lock prompt is answered Yes; checked out by the same user
                // does nothing. Edited: proceed for the same user or an empty user, otherwise only
                // after the edit prompt is answered Yes. Short-circuiting means each prompt
                // appears only when its case is reached.
                if ((!SsmsHelper.IsEdited && ((!SsmsHelper.IsCheckedOut) || ((SsmsHelper.IsCheckedOut) && (!SsmsHelper.IsTheSameUser()) && ((ShowDialogResult(string.Format(Resource.OBJECT_WAS_CHECKED_OUT_CHECKOUT_LOCK, SsmsHelper.DatabaseUser, "check out")) == DialogResult.Yes)))))
                    || ((SsmsHelper.IsEdited) && ((SsmsHelper.IsTheSameUser() || SsmsHelper.UserIsEmpty()) || (!SsmsHelper.IsTheSameUser()) && ((ShowDialogResult(string.Format(Resource.OBJECT_WAS_EDITED, SsmsHelper.DatabaseUser, "check out")) == DialogResult.Yes)))))
                {
                    // Runs the checkout query, pauses the cache thread if it was initialized, then
                    // marks the object's mapped state as CheckedOutExclusive.
                    SsmsHelper.CheckOutQuery(session, context);

                    if (Utility.CacheCore.CacheThreadInitialized)
                    {
                        Utility.CacheCore.SuspendCacheThread();
                    }

                    ObjectMappingInfo omi = WrapperContainer.GetObject(context);
                    MapCurrentDbObjects(MappedStatus.CheckedOutExclusive, omi);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and shown as a warning with the same line-break formatting as
                // in check-in.
                LogHelper.LogException("Exception in InvokeCheckOut", e);
                string message = e.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, message, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
        }
    }
}
