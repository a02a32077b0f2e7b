/*
 * Part of the SQL Server Management Studio add-in's command target: it routes menu and toolbar
 * commands, gates some of them behind an activation or evaluation check, and keeps database
 * objects' source-control status in step with what has been committed. Static-data actions mark a
 * table as having an insert script, after checking that the table has a primary key. After a
 * commit, matching rows are deleted from the monitor table in the database, and the monitor list
 * and node icons are refreshed. While those rows are deleted, the shared change listener is
 * switched off. The Action Center tool window is created once and reused, and its events feed back
 * into the shared application options.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using SelsaRen.Common.Exceptions;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Ssms.Helpers;
using SelsaRen.SourceControl.Ssms.MenuItems;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.MonitorObjects;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Wrappers;
using SelsaRen.SourceControl.Ssms.Initializer;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.Activation;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Helpers;
using SelsaRen.SourceControlTool.Helpers.Ssms;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Data;
using SelsaRen.SourceControlTool.Options.ObjectTypes;
using SelsaRen.Activation.UI.Misc;
using SelsaRen.Common.Misc;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>The object for implementing an Add-in.</summary>
    /// <seealso class='IDTExtensibility2' />
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable
    {
        #region Main
        /// <summary>
        /// Runs the first half of a static-data apply. It starts the shared progress indicator if
        /// it is not already running, then finds the table's mapping by schema and name. When no
        /// mapping matches, it returns with successful still true and the indicator still running,
        /// so StaticDataOptionsSave is expected to follow and stop it.
        /// </summary>
        internal void StaticDataApplyButtonClicked(StaticDataFromObjWrapper wrapper, out bool successful)
        {
            successful = true;

            // The indicator is shared, so it is only started when idle; starting it again could
            // conflict with an operation already showing progress.
            if (!Initializer.Initializer.Started)
            {
                Initializer.Initializer.Text = "Performing actions...";
                Initializer.Initializer.Start();
            }

            var dmi = WrapperContainer.GetDatabaseMapping(wrapper.Server, wrapper.Database);
            var omi = dmi.Objects.Values.Where(o => o.ObjectType == SqlObjClass.SqlTable &&
                o.ObjectName == wrapper.Name && o.Schema == wrapper.Schema).FirstOrDefault();
            // A table missing from the mapped objects is skipped without error, and successful
            // stays true.
            if (omi != null)
            {
                // A table needs a primary key for static data. On failure the indicator is stopped
                // before the modal warning, so progress is not left on screen behind the dialog.
                if (!WrapperContainer.CheckForPk(wrapper.Schema, wrapper.Name, dmi))
                {
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    Messages.ShowWarning(ServiceCache.MainShellWindow, GuiStrings.STATIC_DATA_PK_INFO,
                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    successful = false;
                    return;
                }

                // The flag is set on two places, the mapping object and the matching entry in the
                // filtered object collection. Matching on the item uses Owner against the schema,
                // so both views agree.
                omi.HasInsertScript = true;
                var item = dmi.Map.FilteredObjectsCollection.Where(o => o.Type == SqlObjClass.SqlTable && 
                    o.Owner == omi.Schema && o.Name == omi.ObjectName).FirstOrDefault();
                if (item != null)
                {
                    item.HasInsertScript = true;
                }
            }
        }

        /// <summary>
        /// Second half of a static-data apply. It persists all application options, then stops the
        /// progress indicator if the apply step left it running.
        /// </summary>
        internal void StaticDataOptionsSave()
        {
            ApplicationOptions.Instance.Save();
            
            if (Initializer.Initializer.Started)
            {
                Initializer.Initializer.Stop();
            }
        }

        /// <summary>
        /// Forwards to the shared static monitor, so the change is seen by every caller of this
        /// class, not only this instance. RemoveCommittedObjectsFromMonitoredTable turns listening
        /// off and then on again around its deletes.
        /// </summary>
        internal static void SetChangesListenerState(bool listenForChanges)
        {
            s_monitorObjects.SetChangesListenerState(listenForChanges);
        }
        #endregion
        #region Update objects

        /// <summary>
        /// Refreshes one object's icon for the given status, then wakes the cache worker only if
        /// its thread was already set up. An uninitialised thread is left alone.
        /// </summary>
        private void MapCurrentDbObjects(MappedStatus action, ObjectMappingInfo objectMappingInfo)
        {
            UpdateIconObject(action, objectMappingInfo);
            if (Utility.CacheCore.CacheThreadInitialized)
            {
                Utility.CacheCore.ResumeThread();
            }
        }

        /// <summary>
        /// Update icon object type for given status
        /// </summary>
        /// <param name="action">Status for icon (mapped or not)</param>
        /// <param name="omi">ObjectMappingInfo object that defines object</param>
        private void UpdateIconObject(MappedStatus action, ObjectMappingInfo omi)
        {
            // The status carries the schema as Owner, and the mapped or unmapped value as
            // CheckoutStatus.
            ObjectStatus status = new ObjectStatus
            {
                Owner = omi.Schema,
                CheckoutStatus = action
            };
            // The cache entry is keyed by the object's NamedObject and is written before the node
            // image is refreshed, so the refresh runs after the new status is stored.
            Utility.CacheCore[omi.NamedObject] = status;
            omi.UpdateNodeImage();
        }

        /// <summary>
        /// Decides whether an item has versions beyond a baseline count that depends on the
        /// database's source control type. The type string is lowercased and tested for the search
        /// terms in order, and the first one contained wins.
        /// </summary>
        private static bool ValidateLabelSystem(DatabaseMappingInfo dmi, ISCItem item)
        {
            string checkSource = dmi.DatabaseSCConnectionInfo.SourceControlType.ToLower();

            var searchTerms = new[] { "git", "subversion", "foundation" };

            //  Get right number of labels
            int adder = 0;
            string matchTerm = searchTerms.FirstOrDefault(checkSource.Contains);
            // Each recognised term gives a baseline of 1, and any other type gives 0. For example,
            // "Git" with 1 version returns false (1 > 1 fails) and with 2 versions returns true.
            // An unrecognised type with 1 version returns true (1 > 0).
            switch (matchTerm)
            {
                case "git":
                    {
                        adder = 1;
                        break;
                    }
                case "subversion":
                    {
                        adder = 1;
                        break;
                    }
                case "foundation":
                    {
                        adder = 1;
                        break;
                    }
                default:
                    {
                        adder = 0;
                        break;
                    }
            }

            //  Check if more labels exist
            return item.Versions.Count > adder;
        }
        #endregion
        #region Methods

        /// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
        /// <param term='cmdName'>The name of the command to determine state for.</param>
        /// <param term='neededText'>Text that is needed for the command.</param>
        /// <param term='statusOption'>The state of the command in the user interface.</param>
        /// <param term='commandText'>Text requested by the neededText parameter.</param>
        /// <seealso class='Exec' />
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus statusOption, ref object commandText)
        {
            try
            {
                // Every command name that parses is reported as supported and enabled. If parsing
                // throws, statusOption keeps the value the caller passed in and the error is only
                // logged.
                string commandName = m_commands.ExtractCommandName(cmdName);

                statusOption = vsCommandStatus.vsCommandStatusSupported |
                               vsCommandStatus.vsCommandStatusEnabled;
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error in SsmsCT::QueryStatus {0}", exc);
            }
        }
        #endregion
        #region Private Methods
        /// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
        /// <param term='commandName'>The name of the command to execute.</param>
        /// <param term='executeOption'>Describes how the command should be run.</param>
        /// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
        /// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
        /// <param term='handled'>Informs the caller if the command was handled or not.</param>
        /// <seealso class='Exec' />
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            try
            {
                // The executing assembly is registered with both product-info helpers on every
                // command, before anything that reads product details such as the about box or
                // activation.
                SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                SelsaRen.Common.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                SelsaRen.SourceControlTool.LogHelper.LogInformation(StringUtility.Format("Executing command {0}", commandName)); 
                // The full command name is reduced to its short form for the switch. Names that
                // match no case leave handled false, so the host treats them as not handled by
                // this add-in.
                string command = m_commands.ExtractCommandName(commandName);
                handled = false;
                switch (command)
                {
                    case "SourceControlAbout":
                        SourceControlManager.Instance.ShowAboutDialog(ServiceCache.MainShellWindow);
                        handled = true;
                        break;
                    case "Help":
                        Helper.ShowMainHelpContents();
                        handled = true;
                        break;
                    case "SupportCenter":
                        Helper.ShowSupportCenter();
                        handled = true;
                        break;
                    case "SendLogs":
                        SendEmail(false);
                        handled = true;
                        break;
                    case "ProductPage":
                        Helper.ShowProductPage();
                        handled = true;
                        break;
                    case "ContactUs":
                        Helper.ShowContactUsPage();
                        handled = true;
                        break;
                    case "CheckForUpdates":
                        Helper.ShowCheckForUpdates(ServiceCache.MainShellWindow);
                        handled = true;
                        break;
                    case "ActionCenter":
                        // If the user dismisses the evaluation form, the method returns with
                        // handled still false; the finally block still logs the command.
                        if (!ShowEvaluationFormWrapper())
                            return;

                        SsmsNodeContext context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
                        
                        // Action Center needs a mapping for the server and database of the
                        // selected Object Explorer node. An unmapped database returns silently and
                        // the command is not handled.
                        var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                        if (dmi == null)
                        {
                            return;
                        }

                        PrepareAndShowCommitPage(dmi, false, false, false, false);
                        handled = true;

                        break;
                    case "Activate":
                        // The form is only shown while the product is not activated. A successful
                        // activation removes the Activate menu entry, looked up by the full
                        // commandName, which is the menu dictionary's key.
                        if (!Helper.IsProductActivated() && Helper.ShowActivationForm() == DialogResult.OK)
                        {
                            LogHelper.LogInformation("Product activated");
                            try
                            {
                                LogHelper.LogInformation("Removing menu item");
                                // A failure to remove the menu item is logged and ignored, so
                                // activation still counts as done and handled is still set.
                                s_menus[commandName].DeleteCommand();
                                LogHelper.LogInformation("Menu item removed");
                            }
                            catch (Exception exc)
                            {
                                LogHelper.LogException("Error removing activation menu", exc);
                            }
                        }
                        // Activate always reports handled, even when the product was already
                        // activated or the form was cancelled.
                        handled = true;

                        break;
                    case "Options":
                        if (!ShowEvaluationFormWrapper())
                            return;

                        //  Open options window
                        SourceControlManager.Instance.ShowOptionsDialog();
                        // After the options dialog closes, the cache thread is started again when
                        // a cache exists, so option changes reach the background cache.
                        if (Utility.CacheCore != null)
                        {
                            Utility.CacheCore.StartCacheThread();
                        }
                        handled = true;

                        break;
                }
            }
            catch (SourceControlOperationFailedException ex)
            {
                // Source control failures are shown to the user as a warning and not sent to the
                // exception reporter.
                Messages.ShowWarning(ServiceCache.MainShellWindow, ex.Message, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            catch (SourceControlErrorException ex)
            {
                Messages.ShowWarning(ServiceCache.MainShellWindow, ex.Message, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error in SsmsCT.", exc);
                // An invalid-credentials error is handled differently from other errors. The
                // source control system cached on the active window's database mapping is cleared
                // and handled is set to false, so the host shows its own dialog.
                if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(exc) == true)
                {
                    ObjectMappingInfo omi = m_tracker.GetMappedObject(m_dte.ActiveWindow);
                    if (omi != null)
                    {
                        // The mapping is found by the server and database of the object shown in
                        // the active window, not by the Object Explorer node.
                        DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(omi.Database.ServerName, omi.Database.DatabaseName);
                        dmi.SourceControlSystemForDB = null;
                        handled = false; // throw exception and show SSMW dialog
                    }
                }
                else
                {
                    // Any other error goes to the exception reporter and is marked handled, so the
                    // host does not report it a second time.
                    Utility.DisplayExceptionReporter(exc);
                    handled = true;
                }
            }
            finally
            {
                LogHelper.LogInformation(StringUtility.Format("Command {0} {1}", commandName, handled ? "handled" : "not handled"));
            }
        }

        /// <summary>
        /// Returns true when the caller may go on. An activated product never sees the form. An
        /// expired evaluation always shows it. A running evaluation shows it only while the
        /// ShowEvaluationForm option is false. In every other state the form is not shown and the
        /// method returns true.
        /// </summary>
        private static bool ShowEvaluationFormWrapper()
        {
            bool showEvalFormWrapper = false;
            if (Helper.IsProductActivated())
            {
                LogHelper.LogInformation("Product activated");
            }
            else if (Helper.IsEvaluationExpired())
            {
                showEvalFormWrapper = true;
            }
            else if (Helper.IsProductInAnyEvaluation())
            {
                showEvalFormWrapper = !ApplicationOptions.Instance.Internal.SourceControlInternal.ShowEvaluationForm;
            }

            if (!showEvalFormWrapper)
                return true;

            // Any result other than OK blocks the command. The option is left unchanged, so the
            // form appears again next time.
            if (Helper.ShowEvaluationForm() != DialogResult.OK)
            {
                return false;
            }

            // After OK, the option is set true, so during a running evaluation the form is not
            // shown again.
            ApplicationOptions.Instance.Internal.SourceControlInternal.ShowEvaluationForm = true;

            try
            {
                // The user may have activated from the evaluation form. If so, the Activate menu
                // item is removed, using the same key as the Exec path: the namespace followed by
                // ".Activate".
                if (Helper.IsProductActivated())
                {
                    LogHelper.LogInformation("Removing menu item");
                    s_menus[StringUtility.Format("{0}{1}", SSMS_COMMAND_TARGET_NAMESPACE, ".Activate")].DeleteCommand();
                    LogHelper.LogInformation("Menu item removed");
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error removing activation menu", exc);
            }

            return true;
        }

        /// <summary>
        /// Only suppresses finalization; no resources are released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Add namespace to command bar name
        /// </summary>
        /// <param name="name">Command bar name</param>
        public static string AddNamespaceToName(string name)
        {
            // Uses invariant culture, so the key is the same on every locale. For example,
            // "Options" becomes "<namespace>.Options", the form of key that s_menus uses.
            return string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, name);
        }

        /// <summary>
        /// Returns false for a null document. Reading the document's properties can throw through
        /// COM, so errors are logged and treated as not SQL.
        /// </summary>
        internal static bool IsSqlDocument(Document document)
        {
            if (document != null)
            {
                try
                {
                    // Containment, not equality, is tested, so any language name that includes
                    // SQL_LANGUAGE counts.
                    return document.Language != null && document.Language.Contains(SQL_LANGUAGE);
                }
                catch (Exception exc)
                {
                    LogHelper.LogException("Error in SsmsCT::IsSqlDocument {0}", exc);
                }
            }
            return false;
        }

        /// <summary>
        /// Remove affected rows 
        /// </summary>
        /// <param name="cpo">CommitPageObject - describes this commit</param>
        /// <param name="dmi">DatabaseMappingInfo - describes current database</param>
        internal static void RemoveCommittedObjectsFromMonitoredTable(CommitPageObject cpo, DatabaseMappingInfo dmi)
        {
            // The listener is off for the whole method and turned back on in finally, including on
            // the early return and on a rethrown error.
            SetChangesListenerState(false);
            try
            {
                List<NamedObject> currentMonitoredObjects = new List<NamedObject>();
                // With no monitor table loaded there is nothing to clean, and the method returns
                // before any list notification.
                if (MonitoredTable.MonitoredDataTable == null)
                    return;
                // get the table of currently monitored objects and remove those from it that were committed
                Utility.GetListOfModifiedObjects(MonitoredTable.MonitoredDataTable, currentMonitoredObjects);

                // collect committed but still monitored objects so their state can be checked after the commit 
                List<ObjectMappingInfo> committedButStillModified = new List<ObjectMappingInfo>();
                // go throw the monitored objects and remove committed from the table
                foreach (NamedObject monitoredObject in currentMonitoredObjects)
                {
                    // Database names are compared with ordinal, case-sensitive equality, and
                    // objects by "schema.name". The object type is not part of the match, so
                    // monitored entries of another type with the same schema and name also match.
                    if (string.Equals(monitoredObject.Database, dmi.DatabaseName))
                    {
                        string monitoredObjectName = String.Format("{0}.{1}", monitoredObject.Schema, monitoredObject.Name);
                        string objectToRemoveName = String.Format("{0}.{1}", cpo.Schema, cpo.Name);

                        if (string.Equals(monitoredObjectName, objectToRemoveName))
                        {
                            int scriptID = dmi.GetSqlObjectID(cpo.ObjectType, cpo.Schema, cpo.Name);
                            int? monitoredId = monitoredObject.ObjectId;
                            string monitoredObjectType = Utility.GetSqlObjType(monitoredObject.Type);
                            string sqlStmt;

                            // Three delete shapes. A monitored row with no ObjectId deletes the
                            // null-id rows for this database and type. An id equal to the script's
                            // object id deletes by that id. Any other id deletes by the monitored
                            // id. For example, with scriptID 42, monitored 42 deletes ObjectId =
                            // 42, and monitored 57 deletes ObjectId = 57.
                            if (monitoredId == null)
                            {
                                // The database name goes through EscapeSqlLiteral because it sits
                                // inside a quoted literal. For example, O'Neil becomes O''Neil.
                                sqlStmt = string.Format(
                        @"DELETE FROM {0} 
                        WHERE ({1} is NULL) AND {2} = '{3}' AND {4} = N'{5}'",
                                    SelsaRen.Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME,
                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJECTID,
                                    SelsaRen.Common.SC.Properties.Resource.COL_DATABASENAME,
                                    EscapeSqlLiteral(dmi.DatabaseName),
                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJTYPE,
                                    monitoredObjectType);
                            }
                            else if (scriptID.Equals(monitoredId))
                            {
                                sqlStmt = string.Format(
                       @"DELETE FROM {0} 
                        WHERE ({1} = {2}) AND {3} = '{4}' AND {5} = N'{6}'",
                                    SelsaRen.Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME,
                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJECTID,
                                    scriptID,
                                    SelsaRen.Common.SC.Properties.Resource.COL_DATABASENAME,
                                    EscapeSqlLiteral(dmi.DatabaseName),
                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJTYPE,
                                    monitoredObjectType);
                            }
                            else
                            {
                                sqlStmt = string.Format(
                        @"DELETE FROM {0} 
                        WHERE (({1} = {2}) AND {3} = '{4}' AND {5} = N'{6}')",
                                    SelsaRen.Common.SC.Properties.Resource.DEDICATED_MONITOR_TABLE_FULL_NAME,
                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJECTID,
                                    monitoredId,
                                    SelsaRen.Common.SC.Properties.Resource.COL_DATABASENAME,
                                    EscapeSqlLiteral(dmi.DatabaseName),
                                    SelsaRen.Common.SC.Properties.Resource.COL_OBJTYPE,
                                    monitoredObjectType);
                            }

                            // Each matching object is gathered once, so its modified flag and icon
                            // are reset once even when several monitored rows refer to it. The
                            // lookup can return null, and those entries are skipped later.
                            var transientOmi = dmi.GetObjectMapping(monitoredObject.Type, monitoredObject.Schema,
                                                                    monitoredObject.Name);
                            if (!committedButStillModified.Contains(transientOmi))
                            {
                                committedButStillModified.Add(transientOmi);
                            }
                            // Each delete runs right away, one statement per matching monitored
                            // row.
                            RemoveRowsRelatedToThisDatabaseFromMonitoredTable(dmi, sqlStmt);
                        }
                    }
                }

                // collect remaining monitored objects
                currentMonitoredObjects = new List<NamedObject>();
                // The table is read again after the deletes, so listeners get only the rows that
                // remain.
                Utility.GetListOfModifiedObjects(MonitoredTable.MonitoredDataTable, currentMonitoredObjects);
                s_monitorObjects.OnListUpdated(currentMonitoredObjects);

                foreach (var item in committedButStillModified)
                {
                    // Icons are updated only after the list notification, with the modified flag
                    // cleared first so the new image shows the committed state.
                    if(item != null)
                    {
                        item.ObjectModified = false;
                        s_monitorObjects.OnImageUpdate(item);
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("SsmsCT::RemoveCommittedObjectsFromMonitoredTable: ", exc);
                // The error is logged and rethrown, so the caller sees the failure. The finally
                // block still turns the listener back on.
                throw;
            }
            finally
            {
                SetChangesListenerState(true);
            }
        }

        /// <summary>
        /// Set triggers current database state to given state			
        /// </summary>
        /// <param name="triggerState">True to set trigger state to ENABLED state and false for DISABLED state</param>
        /// <param name="dmi">Current database mapping object</param>
        internal static void SetTriggerStateForCurrentDatabase(bool triggerState, DatabaseMappingInfo dmi)
        {
            // Enables or disables the database-level monitor trigger. Any failure, from connecting
            // or from running the statement, is logged and swallowed, so callers cannot tell
            // whether the state changed.
            try
            {
                using (SqlConnection cn = new SqlConnection(dmi.ConnectionString))
                {
                    // A new SqlConnection starts closed, so it is opened here before the command
                    // runs.
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }

                    string sqlQuery;

                    if (triggerState)
                    {
                        // USE switches to the mapped database first, because a database-scoped
                        // trigger is found in the current database. The name is bracket-escaped,
                        // so a]b becomes [a]]b].
                        sqlQuery = string.Format(@"USE [{0}];
                    {1} TRIGGER [{2}] ON DATABASE;", EscapeSqlIdentifier(dmi.DatabaseName), "ENABLE", SelsaRen.Common.SC.Properties.Resource.DB_MONITOR_TRIGGER);
                    }
                    else
                    {
                        sqlQuery = string.Format(@"USE [{0}];
                    {1} TRIGGER [{2}] ON DATABASE;", EscapeSqlIdentifier(dmi.DatabaseName), "DISABLE", SelsaRen.Common.SC.Properties.Resource.DB_MONITOR_TRIGGER);
                    }
                    using (SqlCommand sqlComm = new SqlCommand(sqlQuery, cn))
                    {
                        sqlComm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error in SetTriggerStateForCurrentDatabase:", exc);
            }
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes for use inside a quoted T-SQL literal. Null stays null, and
            // string.Format renders null as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string EscapeSqlIdentifier(string value)
        {
            // Doubles closing brackets, so the value can sit inside [ ] as a T-SQL identifier.
            return value == null ? null : value.Replace("]", "]]");
        }
        #endregion
        #region Private metods

        /// <summary>
        /// If the tool window already exists, it is reset and shown again with the new mapping.
        /// Otherwise it is created once and its events are subscribed once.
        /// </summary>
        private void ShowCommitPageToolWindow(DatabaseMappingInfo dmi)
        {
            Object CommitPageWindowObject = null;
            if ((CommitPageWindow != null))
            {
                // The reset clears headers, the compared text, conflict controls and buttons, so
                // nothing from the previous database is left on screen.
                m_actionCenter.Enabled = true;
                m_actionCenter.ShowRefreshInfo(false, null);
                m_actionCenter.SetHeaders("Local", "Remote");
                m_actionCenter.SetTextToCompare(string.Empty, string.Empty, SqlObjClass.Unknown, false);
                m_actionCenter.HideConflictControls();
                m_actionCenter.DisableButtonsAndComment();
                CommitPageWindow.Visible = true;
                m_actionCenter.Dmi = dmi;
                return;
            }

            try
            {
                Windows2 windows2Obj = (Windows2)m_dte.Windows;
                // The control type is loaded from the UI assembly already in the AppDomain. If
                // that assembly is not loaded, or is loaded more than once, the exception is
                // caught below and no window appears.
                Assembly assemblyLocation = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(
                    assembly => assembly.GetName().Name == "SelsaRen.SourceControlUI");

                //  Locate SC User Control in Action Panel
                CommitPageWindow = windows2Obj.CreateToolWindow2(m_addInInst, assemblyLocation.Location,
                                                                                     typeof(ActionCenter).FullName,
                                                                                     ACTION_CENTER,
                                                                                     "{47DCF503-17F0-4CD9-910D-CBECC02F272F}",
                                                                                     ref CommitPageWindowObject);

                // The hosted control is returned through the out object, and events are subscribed
                // only here, so reopening the window does not subscribe them twice.
                m_actionCenter = (ActionCenter)CommitPageWindowObject;
                m_actionCenter.Dmi = dmi;
                m_actionCenter.CommitButtonClicked += ActionCenterCommitButtonClicked;
                m_actionCenter.UndoButtonClicked += ActionCenterUndoButtonClicked;
                m_actionCenter.RefreshButtonClicked += ActionCenterRefreshButtonClicked;
                m_actionCenter.GridExDifferencesSelection += ActionCenterGridExDifferencesSelectionChanged;
                m_actionCenter.OfflineLabelClicked += ActionCenterOfflineLabelClicked;
                m_actionCenter.MergeDiffTool.BeyondCompareDefaultPath += MergeDiffTool_BeyondCompareDefaultPath;
                m_actionCenter.MergeDiffTool.ExamDiffProDefaultPath += MergeDiffTool_ExamDiffProDefaultPath;
                m_actionCenter.MergeDiffTool.KDiffProDefaultPath += MergeDiffTool_KDiffProDefaultPath;
                // The diff tool receives the folder of the options file, not the file path.
                m_actionCenter.MergeDiffTool.OptionsFilePath = Path.GetDirectoryName(ApplicationOptions.OptionsFilePath);

                // The window is set docked and not linkable before it is made visible.
                CommitPageWindow.IsFloating = false;
                CommitPageWindow.Linkable = false;
                CommitPageWindow.Visible = true;
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error in SsmsCT::ShowToolWindow", exc);
            }
        }

        /// <summary>
        /// Each of these three handlers stores a merge tool path chosen in the Action Center into
        /// the internal options. They do not save; saving happens elsewhere, for example in
        /// StaticDataOptionsSave.
        /// </summary>
        private void MergeDiffTool_KDiffProDefaultPath(string kDiffSettings)
        {
            ApplicationOptions.Instance.Internal.SourceControlInternal.KDiff3ToolPath = kDiffSettings;
        }

        private void MergeDiffTool_ExamDiffProDefaultPath(string examDiffSettings)
        {
            ApplicationOptions.Instance.Internal.SourceControlInternal.ExamDiffProToolPath = examDiffSettings;
        }

        private void MergeDiffTool_BeyondCompareDefaultPath(string beyCompSettings)
        {
            ApplicationOptions.Instance.Internal.SourceControlInternal.BeyondCompareToolPath = beyCompSettings;
        }

        /// <summary>
        /// Load Action center custom options
        /// </summary>
        private void LoadActionCenterOptions()
        {
            // Copies the public display options into the panel, and the stored tool paths into
            // MergeToolSettings. This reverses the direction of the three path handlers above.
            m_actionCenter.RequireComment = ApplicationOptions.Instance.Public.SourceControlPublic.RequireComment;
            m_actionCenter.ShowCommentBlock = ApplicationOptions.Instance.Public.SourceControlPublic.ShowCommentBlock;
            m_actionCenter.ShowDiffsOnly = ApplicationOptions.Instance.Public.SourceControlPublic.ShowDifferentRows;
            m_actionCenter.DefaultTool = ApplicationOptions.Instance.Public.SourceControlPublic.DefaultMergingTool;
            m_actionCenter.ShowDiffAs = ApplicationOptions.Instance.Public.SourceControlPublic.ShowDifferencesAs;
            m_actionCenter.SplitBloks = ApplicationOptions.Instance.Public.SourceControlPublic.SplitBlocks;

            MergeToolSettings.KDiffPath = ApplicationOptions.Instance.Internal.SourceControlInternal.KDiff3ToolPath;
            MergeToolSettings.BeyCompPath =
                ApplicationOptions.Instance.Internal.SourceControlInternal.BeyondCompareToolPath;
            MergeToolSettings.ExamDiffPath =
                ApplicationOptions.Instance.Internal.SourceControlInternal.ExamDiffProToolPath;
        }

        /// <summary>
        /// Disable "Action center" toolbar button if "Action center" is open
        /// </summary>
        /// <param name="visible">Chek that indicates if toolbar button is available or not</param>
        private void ManageActionCenterToolbar(bool visible)
        {

            //The commandbar is the SSMS commandbar on which we should add/remove the ActionCenter button.
            foreach (var commandBar in m_addinToolbar.Controls)
            {
                // The button is found by its caption. Controls that are not buttons are skipped,
                // and a changed caption would leave the button untouched.
                CommandBarButton button = commandBar as CommandBarButton;
                if (button != null && button.Caption == "Action center")
                {
                    button.Enabled = visible;
                }
            }
        }

        /// <summary>
        /// The event argument carries the database mapping. An argument of any other type makes the
        /// cast throw.
        /// </summary>
        private void ActionCenterOfflineLabelClicked(object sender, object e)
        {
            var dmi = (DatabaseMappingInfo)e;
            TryToReconnectToRepository(dmi);
        }

        #endregion
    }
}
