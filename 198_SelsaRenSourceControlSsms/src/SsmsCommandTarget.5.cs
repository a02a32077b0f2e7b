/*
 * Connects an SSMS add-in's object explorer to source control. Path-based callbacks split an
 * object path into type, schema and name before fetching or applying a script, and UpdateCacheNode
 * records each object's check-out status and owner in Utility.CacheCore, then redraws its node.
 * The commit page is filled by a background Task that gets latest from the repository and compares
 * objects, and its continuation passes results to the action center through BeginInvoke.
 * m_cancellationTokenSource is created in PrepareAndShowCommitPage, cancelled in
 * CompareEverythingBeforeCommit and cleared by the continuation. The Initializer progress
 * indicator is started before slow work and stopped, guarded by Started, before each modal dialog
 * and in catch and finally blocks.
 */
using SelsaRen.Common.CommonLib2.Security;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using Extensibility;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using GuiStrings = SelsaRen.SourceControl.Ssms.Properties.GuiStrings;
using ModelSourceControlOperations = SelsaRen.SourceControl.Ssms.Model.SourceControlOperations;
using ModelWrapperContainer = SelsaRen.SourceControl.Ssms.WrapperClasses.WrapperContainer;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// Holds pointers to objects delegated by the client.
    /// </summary>
    public sealed partial class SsmsCommandTarget
    {
        /// <summary>
        /// Callback to retrieve object script from the sql object explorer.
        /// </summary>
        /// <param name="info">Details about the object.</param>
        /// <returns>Object script.</returns>
        static string OnGetObjectScript(SourceControlUI.UI.SqlObjectInfo info)
        {
            // The refreshOnly flag from GetObjectScriptRefreshed is discarded; only the returned
            // script is passed back.
            bool refreshOnly;
            return ModelWrapperContainer.GetObjectScriptRefreshed(info, out refreshOnly);
        }

        /// <summary>
        /// Callback to retrieve object script from the history SQL explorer.
        /// </summary>
        /// <param name="objectPath">Object path.</param>
        /// <param name="dmi">Reference to database mapping.</param>
        /// <returns>Object creation script.</returns>
        private static string OnGetObjectScriptFromPath(string objectPath, object dmi)
        {
            string name, schema, type;
            // The path is split into its type, schema and name parts; any of them may be null when
            // the path does not parse.
            Utility.ReturnSchemaTypeAndNameFromPath(objectPath, out type, out schema, out name);
            SourceControlUI.UI.SqlObjectInfo info;
            // All three parts must be present; if any is missing the callback returns null rather
            // than building a partial SqlObjectInfo.
            if (schema != null && type != null && name != null)
            {
                // dmi arrives untyped and is cast to DatabaseMappingInfo; another type throws
                // InvalidCastException. Server and database names come from this mapping, not from
                // the path.
                var mi = (DatabaseMappingInfo)dmi;
                info = new SourceControlUI.UI.SqlObjectInfo(Utility.GetSqlObjType(type), mi.ServerName, mi.DatabaseName, schema, name);
            }
            else
            {
                return null;
            }
            bool refreshOnly;
            return ModelWrapperContainer.GetObjectScriptRefreshed(info, out refreshOnly);
        }

        /// <summary>
        /// Callback to invoke apply the specific history version.
        /// </summary>
        /// <param name="objectPath">Object path.</param>
        /// <param name="modifiedScript">Modified script.</param>
        /// <param name="dmi">Reference to database mapping.</param>
        private static void OnApplyVersionFromHistory(string objectPath, string modifiedScript, object dmi)
        {
            // The progress indicator is shown while the history version is applied; nothing in
            // this method stops it.
            Initializer.Initializer.Text = GuiStrings.INITIALIZING;
            Initializer.Initializer.Start();

            string name, schema, type;
            // The path is parsed the same way as in OnGetObjectScriptFromPath, and the type string
            // is mapped through Utility.GetSqlObjType.
            Utility.ReturnSchemaTypeAndNameFromPath(objectPath, out type, out schema, out name);
            // The main shell window is the owner for any dialogs raised while applying the script
            // to the mapped database.
            ModelSourceControlOperations.ApplyChangesToDatabase(ServiceCache.MainShellWindow, Utility.GetSqlObjType(type), schema, name, modifiedScript, (DatabaseMappingInfo)dmi);
        }

        /// <summary>
        /// Updates the node with information about sc objects
        /// </summary>
        /// <param name="omi">Database-to-repository object mapping structure</param>
        /// <param name="removeFromCache">Remove node from cache</param>
        internal static void UpdateCacheNode(WrapperClasses.ObjectMappingInfo omi, bool removeFromCache)
        {
            // A null mapping returns at once, with no cache change and no node image update.
            if (omi == null)
            {
                return;
            }

            // When removing, the cache entry is cleared, and control still falls through to
            // UpdateNodeImage at the end.
            if (removeFromCache)
            {
                // The entry is only written when one is present.
                if (Utility.CacheCore[omi.NamedObject] != null)
                {
                    Utility.CacheCore[omi.NamedObject] = null;
                }
            }
            else
            {
                // A null item means the object has no source control counterpart, so its cache
                // entry is cleared.
                var scItem = omi.SourceControlItemForSCE;
                if (scItem == null)
                {
                    Utility.CacheCore[omi.NamedObject] = null;
                }
                else
                {
                    try
                    {
                        // Reading the status and owner may reach the source control system and
                        // throw; the catch below handles that.
                        var status = scItem.CheckOutStatus;
                        var checkedOutBy = scItem.CheckedOutBy;
                        // The check-out status is always stored; owner and ScPath are only set
                        // when the status is not Latest.
                        var cacheStatus = new SourceControl.SC.Cache.ObjectStatus { CheckoutStatus = status };
                        if (status != SourceControl.SC.Interfaces.MappedStatus.Latest)
                        {
                            // A CheckedOut item with no CheckedOutBy name takes its owner from the
                            // connection's UserName, and keeps no owner if there is no connection
                            // info. Any other non-Latest status, or CheckedOut with a name, uses
                            // checkedOutBy as it is.
                            if ((status == SourceControl.SC.Interfaces.MappedStatus.CheckedOut) && string.IsNullOrEmpty(checkedOutBy))
                            {
                                if (omi.Database.DatabaseSCConnectionInfo != null)
                                {
                                    cacheStatus.Owner = omi.Database.DatabaseSCConnectionInfo.UserName;
                                }
                            }
                            else
                            {
                                cacheStatus.Owner = checkedOutBy;
                            }

                            // The repository path is cached only alongside a non-Latest status.
                            cacheStatus.ScPath = omi.RepositoryPath;
                        }
                        Utility.CacheCore[omi.NamedObject] = cacheStatus;
                    }
                    catch (Exception ex)
                    {
                        //SOURCESAFE / file server invalid password.
                        if (omi.SourceControlItemForSCE is SourceControl.SC.Interfaces.NativeSCItem)
                        {
                            // For native items, a message of "Invalid Password" (any case) or one
                            // containing "could not connect" triggers a reconnect. For example
                            // "Could Not Connect to server" matches after lowercasing with the
                            // invariant culture.
                            if (ex.Message.ToLower(CultureInfo.InvariantCulture) == "invalid password" ||
                                ex.Message.ToLower(CultureInfo.InvariantCulture).Contains("could not connect"))
                            {
                                try
                                {
                                    // The database's connection info is used to disconnect and
                                    // reopen the native control. If the control is not a
                                    // NativeSCControl, the as cast gives null, and the call throws
                                    // into the inner catch.
                                    var scConnection = omi.Database.DatabaseSCConnectionInfo;

                                    (omi.SourceControlItemForSCE.SourceControl as SourceControl.SC.Interfaces.NativeSCControl).Disconnect(scConnection);
                                    (omi.SourceControlItemForSCE.SourceControl as SourceControl.SC.Interfaces.NativeSCControl).Open(scConnection);

                                    // After reconnecting, the update is retried recursively. The
                                    // method returns because the recursive call updates the cache
                                    // and the node image itself.
                                    UpdateCacheNode(omi, false);
                                    return;
                                }
                                catch
                                {
                                    //supress exception
                                }
                            }
                        }

                        // This is reached when the item is not native, the message is not a
                        // connection error, or reconnecting failed. The item is detached from the
                        // mapping so it reads as unmapped, and its cache entry is cleared.
                        LogHelper.LogException(StringUtility.Format("Exception trying to SC refresh SE node \"{0}\"", omi.QualifiedName), ex);
                        omi.SourceControlItemForSCE = null;
                        Utility.CacheCore[omi.NamedObject] = null;
                    }
                }
            }

            // The node image is redrawn after every path except a null mapping and a successful
            // retry, which redraws in the recursive call.
            omi.UpdateNodeImage();
        }

        /// <summary>
        /// Displays reports dialog for the server and/or database selected in object explorer.
        /// </summary>
        private void InvokeDatabaseReport(SsmsNodeContext context)
        {
            try
            {
                // The indicator is visible while object statuses are gathered for the report.
                Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Initializer.Start();

                using (var reportDialog = new SourceControlUI.UI.Forms.ReportSharedForm(context.Database))
                {
                    // The dialog resolves report type names through
                    // ReportGetGridExReportTypeNames, which maps them with Utility.GetSqlObjType.
                    reportDialog.GetGridExReportTypeNames += new SourceControlUI.UI.Forms.ReportSharedForm.GetGridExReportTypeNamesHandler(ReportGetGridExReportTypeNames);
                    // Statuses are collected before the dialog is shown, so a failure here ends in
                    // the warning below without opening the dialog.
                    reportDialog.FillReportList(SsmsHelper.GetObjectsStatus(context));

                    // The indicator is stopped before the modal dialog opens.
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    reportDialog.ShowDialog(ServiceCache.MainShellWindow);
                }
            }
            catch (Exception exc)
            {
                // As in the try and finally blocks, Stop is only called while the indicator is
                // started.
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                LogHelper.LogException("InvokeDatabaseReport ", exc);
                // The text "with message" gains a colon and a line break, so "failed with message
                // x" shows as "failed with message: " followed by a new line and " x".
                string errorMessage = exc.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errorMessage, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                // The finally block stops the indicator on both success and failure.
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Report function for retrieving sql data types.
        /// </summary>
        /// <param name="type">Type of the sql object e.g. Table, Procedure, etc.</param>
        /// <returns>ENUM corresponding to the input.</returns>
        private Common.Scripting.SqlObjClass ReportGetGridExReportTypeNames(string type)
        {
            // This is the delegate target for the report dialog's type-name lookup; it passes the
            // type string to Utility.GetSqlObjType.
            return Utility.GetSqlObjType(type);
        }

        /// <summary>
        /// Prepare and Show CommitPage.
        /// </summary>
        /// <param name="dmi">Mapping information for a database.</param>
        /// <param name="isGetLatest">If perform the GetLatest action in action center.</param>
        /// <param name="isUndoCheckOut">If perform the Undo Check Out action in action center.</param>
        /// <param name="isCheckIn">If perform the Check In action in action center.</param>
        /// <param name="isFirstOpening">First action center opening.</param>
        private void PrepareAndShowCommitPage(DatabaseMappingInfo dmi, bool isGetLatest = false, bool isUndoCheckOut = false, bool isCheckIn = false, bool isFirstOpening = false)
        {
            try
            {
                // All mapping values are read before anything is shown. A null ScConnectionInfo or
                // DatabaseSCConnectionInfo throws here and is only logged by the catch.
                string serverName = dmi.ServerName;
                string databaseName = dmi.DatabaseName;
                string scType = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType;
                string serverSc = dmi.ScConnectionInfo.ScConnectionInfo.Server;
                string repository = dmi.ScConnectionInfo.ScConnectionInfo.Repository;
                string path = dmi.ScConnectionInfo.ScConnectionInfo.ProjectPath;
                string depot = dmi.ScConnectionInfo.ScConnectionInfo.Depot;
                // The model label is "Dedicated" when the enum's text contains "Dedicated"; every
                // other value shows as "Shared".
                string databaseModel = dmi.DatabaseSCConnectionInfo.DatabaseModel.ToString().Contains("Dedicated") ? "Dedicated" : "Shared";
                // Each call stores a new token source in the field. CompareEverythingBeforeCommit
                // cancels through that field, and the continuation sets it back to null.
                m_cancellationTokenSource = new CancellationTokenSource();
                CancellationToken ct = m_cancellationTokenSource.Token;

                // The tool window is shown and the action center put into its loading state before
                // the background work starts.
                ShowCommitPageToolWindow(dmi);

                m_actionCenter.PrepareControlForLoadingData(serverName, databaseName, databaseModel, scType, serverSc, repository, path, depot);
                LoadActionCenterOptions();

                // The task is created unstarted, with dmi as its state. It is started only after
                // the continuation is attached, and it returns the captured dmi, the same object
                // passed as state.
                var getDataTask = new Task<DatabaseMappingInfo>(temp =>
                    {
                        DatabaseMappingInfo db = (DatabaseMappingInfo)temp;

                        // The comparison runs off the calling thread. An exception faults the
                        // task, and an OperationCanceledException carrying ct leaves it Canceled.
                        CompareEverythingBeforeCommit(ct, db);

                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }

                        return dmi;
                    },
                dmi, ct);

                // The continuation gets CancellationToken.None so it runs for every outcome,
                // hiding the loading bar and clearing the token source even after a cancel or
                // fault.
                getDataTask.ContinueWith(t =>
                {
                    switch (t.Status)
                    {
                        case TaskStatus.RanToCompletion:
                            // The commit datasource on dmi is built on the continuation's thread;
                            // only the grid fill is marshalled to the action center's thread.
                            Utility.FillCommitPageDatasource(isFirstOpening, getDataTask.Result);

                            m_actionCenter.BeginInvoke(new Action(() =>
                            {
                                m_actionCenter.FillCommitPageDataSource(getDataTask.Result.CommitPageDatasource, isFirstOpening);
                            }));

                            // Follow-up actions are queued with BeginInvoke after the fill. Posts
                            // to the same control run in order, so each one sees the filled data.
                            if (isGetLatest)
                            {
                                m_actionCenter.BeginInvoke(new Action(() =>
                                {
                                    m_actionCenter.GetLatestFromSc();
                                }));
                            }

                            if (isUndoCheckOut)
                            {
                                m_actionCenter.BeginInvoke(new Action(() =>
                                {
                                    // Undo check out runs for m_objName.Name with true; check-in
                                    // below uses the same method with false.
                                    m_actionCenter.SingleObjectActions(m_objName.Name, true);
                                }));
                            }

                            if (isCheckIn)
                            {
                                m_actionCenter.BeginInvoke(new Action(() =>
                                {
                                    m_actionCenter.SingleObjectActions(m_objName.Name, false);
                                }));
                            }

                            // The loading bar is hidden directly from the continuation, not
                            // through BeginInvoke.
                            m_actionCenter.HideTheLoadingBar();
                            // An empty datasource means nothing differs from source control, so a
                            // synced notice is shown instead of rows.
                            if (!dmi.CommitPageDatasource.Any())
                            {
                                m_actionCenter.BeginInvoke(
                                    new Action(
                                        () =>
                                        {
                                            m_actionCenter.ShowRefreshInfo(true, GuiStrings.DATABASE_SYNCED_TO_SC);
                                        }));
                            }
                            break;
                        // A canceled or faulted load only hides the loading bar; no data is filled
                        // and no follow-up action runs.
                        case TaskStatus.Canceled:
                        case TaskStatus.Faulted:
                            m_actionCenter.HideTheLoadingBar();
                            break;
                    }

                    // The comment length limit and the offline label are set for every outcome,
                    // using the repository availability found during loading.
                    m_actionCenter.SetCommentLenght(dmi.GetMaxCommentLength);
                    m_actionCenter.SetWorkingOfflineLabel(dmi.RepoConnectionChecker.RepositoryConnectionAvailable, Utility.IsCurrentSCSystemDistributed(dmi));
                    m_cancellationTokenSource = null;
                }, CancellationToken.None);

                getDataTask.Start();
            }
            catch (Exception e)
            {
                // This catch covers only the setup on the calling thread; failures inside the task
                // surface as a Faulted status in the continuation.
                LogHelper.LogException(e);
            }

        }

        /// <summary>
        /// Get all database objects and compare them to teir repository counterparts
        /// </summary>
        private void CompareEverythingBeforeCommit(CancellationToken cancellationToken, DatabaseMappingInfo dmi)
        {
            try
            {
                // A cancel requested before any work throws at once, and nothing is fetched.
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The loading message is sent to the action center before the repository fetch
                // begins.
                m_actionCenter.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_SC_ITEMS);

                try
                {
                    LogHelper.LogInformation("TEST BUILD - GetLatestFromSourceControl started");
                    // Note: Get latest from repo
                    var sc = dmi.SourceControlSystemForDB;
                    // GetLatestFromSourceControl receives the current availability flag and
                    // returns the new one, which is written back for the offline label.
                    dmi.RepoConnectionChecker.RepositoryConnectionAvailable = sc.GetLatestFromSourceControl(dmi.RepoConnectionChecker.RepositoryConnectionAvailable);
                    LogHelper.LogInformation("TEST BUILD - GetLatestFromSourceControl completed");
                }
                catch (Common.SourceControl.Exceptions.RepoAvailabilityException)
                {
                    // An unreachable repository is recorded as unavailable, and the comparison
                    // below still runs.
                    dmi.RepoConnectionChecker.RepositoryConnectionAvailable = false;
                }
                catch (OperationCanceledException)
                {
                    // Note: Caught when user cancel the loading
                    m_cancellationTokenSource.Cancel();
                    // The shared source is cancelled, and the throw uses this token so the owning
                    // task ends Canceled rather than Faulted.
                    cancellationToken.ThrowIfCancellationRequested();
                }

                LogHelper.LogInformation("TEST BUILD - CompareObjectsForCommitPage started");
                // Note: Comparison starts
                Utility.CompareObjectsForCommitPage(m_actionCenter, cancellationToken);
                LogHelper.LogInformation("TEST BUILD - CompareObjectsForCommitPage completed");

                // Comparison errors are reported through a flag rather than an exception; the user
                // is warned, and loading still completes.
                if (Utility.ErrorsComparingObjects)
                {
                    Messages.ShowMessage(ServiceCache.MainShellWindow,
                                                   GuiStrings.WARNING_ERROR_WHILE_COMPARING,
                                                   GuiStrings.ADDIN_NAME,
                                                   MessageBoxButtons.OK);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown unchanged so it is not shown to the user as an error.
                throw;
            }
            catch (Exception e)
            {
                // Other errors are logged and shown, then rethrown so the task faults and the
                // continuation only hides the loading bar.
                LogHelper.LogException(e);
                Messages.ShowExceptionDetail(e, string.Empty, MessageBoxButtons.OK);
                throw;
            }
        }

        /// <summary>
        /// Apply all from SC action.
        /// </summary>
        /// <param name="dmi">Mapping information of a database.</param>
        private void InvokeApplyAllFromSc(DatabaseMappingInfo dmi)
        {
            try
            {
                // Passing isGetLatest as true makes the continuation queue GetLatestFromSc once
                // the commit data is loaded. Errors in the background task are handled there, not
                // by this catch.
                PrepareAndShowCommitPage(dmi, true);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::InvokeApplyAllFromSc {0}", ex);
            }
        }

        /// <summary>
        /// View logging action.
        /// </summary>
        /// <param name="nodeContext">Node context of a selection.</param>
        private void InvokeViewLogging(SsmsNodeContext nodeContext)
        {
            try
            {
                // The mapping supplies the database that holds the shared log table.
                DatabaseMappingInfo dmi = ModelWrapperContainer.GetDatabaseMapping(nodeContext);
                // The node's connection string is reused with its initial catalog switched to the
                // selected database.
                SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(nodeContext.ConnectionString) { InitialCatalog = nodeContext.Database };
                // The connection is not opened here; it is handed to the logging form together
                // with the query.
                SqlConnection cn = new SqlConnection(sb.ConnectionString);
                // A database node lists the whole log table; any other node filters by object name
                // and schema. Null names become empty, and single quotes are doubled, so O'Brien
                // is written as N'O''Brien'.
                string sqlQuery = nodeContext.NodeType == "Database" ?
                    string.Format(@"SELECT * FROM {0}.dbo.{1}", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_LOG_TABLE_NAME) :
                    string.Format(@"SELECT * FROM {0}.dbo.{1} WHERE {2} = N'{3}' AND {4} = N'{5}'", dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_LOG_TABLE_NAME,
                        Common.SC.Properties.Resource.COL_OBJNAME, (nodeContext.Name ?? string.Empty).Replace("'", "''"), Common.SC.Properties.Resource.COL_SCHEMANAME, (nodeContext.Schema ?? string.Empty).Replace("'", "''"));

                // The form is disposed when its dialog closes.
                using (SourceControlUI.UI.Forms.ViewLoggingForm logging = new SourceControlUI.UI.Forms.ViewLoggingForm(cn, sqlQuery))
                {
                    logging.ShowDialog(ServiceCache.MainShellWindow);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException("InvokeViewLogging failed with:", e);
            }
        }

        /// <summary>
        /// Manage Static Data action.
        /// </summary>
        /// <param name="context">Node context of a selection.</param>
        private void InvokeManageStaticData(SsmsNodeContext context)
        {
            try
            {
                // The mapping is looked up by server and database name; the branch below depends
                // on whether a database or a single object was selected.
                DatabaseMappingInfo dmi = ModelWrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                if (SsmsHelper.IsDatabase(context))
                {
                    Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                    Initializer.Initializer.Start();

                    // The scripter is initialised with a temporary connection and reloaded for
                    // tables only. The connection is disposed after Reload, and the loaded Tables
                    // are read afterwards.
                    var script = dmi.GetScripter();

                    using (SqlConnection cn = new SqlConnection(dmi.ConnectionString))
                    {
                        script.Init(cn);
                        script.Reload(Common.Scripting.SqlObjClass.SqlTable);
                    }
                    var tables = new List<SourceControlUI.StaticDataTable>();
                    foreach (Common.Scripting.Sql2005Table table in script.Tables)
                    {
                        // System tables are left out of the static data list.
                        if (!table.IsSystemObject)
                        {
                            string pkName = string.Empty;
                            bool isStaticDataMapped = false;
                            // Tables without a primary key get an empty key name.
                            if (table.HasPrimaryKey)
                            {
                                pkName = table.PrimaryKey.Name;
                            }

                            // A table counts as mapped when a filtered object of table type with
                            // the same owner and name has HasInsertScript set.
                            var sc = dmi.Map.FilteredObjectsCollection.Where(o => o.Type == Common.Scripting.SqlObjClass.SqlTable && o.Owner == table.Owner && o.Name == table.Name).FirstOrDefault();
                            if (sc != null && sc.HasInsertScript)
                            {
                                isStaticDataMapped = true;
                            }
                            var tableItem = new SourceControlUI.StaticDataTable(table.Name, table.Owner, pkName, isStaticDataMapped);
                            tables.Add(tableItem);
                        }
                    }

                    using (SourceControlUI.UI.Forms.StaticDataForm sd = new SourceControlUI.UI.Forms.StaticDataForm(context.Database, context.Server))
                    {
                        sd.FillTablesList(tables);
                        // The form's apply, options-save and reset events are handled by this
                        // class's static data methods.
                        sd.ApplyButtonClicked += new SourceControlUI.UI.Forms.StaticDataForm.ApplyButtonClickedHandler(StaticDataApplyButtonClicked);
                        sd.OptionsSave += new SourceControlUI.UI.Forms.StaticDataForm.OptionsSaveHandler(StaticDataOptionsSave);
                        sd.ResetData += new SourceControlUI.UI.Forms.StaticDataForm.ResetDataHandler(StaticDataResetData);

                        if (Initializer.Initializer.Started)
                        {
                            Initializer.Initializer.Stop();
                        }

                        sd.ShowDialog(ServiceCache.MainShellWindow);
                    }
                }
                else
                {
                    // For a single object, an existing mapping is toggled off: the flag is
                    // cleared, an "unmapped" message is shown, and the method returns, with
                    // finally stopping the indicator.
                    var sc = dmi.Map.FilteredObjectsCollection.Where(t => t.Name == context.Name && t.Owner == context.Schema && t.HasInsertScript == true).FirstOrDefault();
                    if (sc != null)
                    {
                        sc.HasInsertScript = false;

                        if (Initializer.Initializer.Started)
                        {
                            Initializer.Initializer.Stop();
                        }

                        Messages.ShowMessage(ServiceCache.MainShellWindow, string.Format(GuiStrings.STATIC_DATA_SINGLE_ACTION, "unmapped"), GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);

                        return;
                    }

                    // Otherwise the object is mapped through the same handler the form's Apply
                    // button uses. The out flag controls whether the "mapped" message appears; a
                    // false result shows nothing.
                    var dbWrapper = new SourceControlUI.UI.Forms.Utility.StaticDataFromObjWrapper(context.Schema, context.Name, context.Server, context.Database);
                    bool mapped;
                    StaticDataApplyButtonClicked(dbWrapper, out mapped);
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }
                    if (mapped)
                    {
                        Messages.ShowMessage(ServiceCache.MainShellWindow, string.Format(GuiStrings.STATIC_DATA_SINGLE_ACTION, "mapped"), GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    }

                }
            }
            catch (Exception ex)
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                LogHelper.LogException("InvokeManageStaticData ", ex);
                // The warning uses the same "with message" line-break formatting as
                // InvokeDatabaseReport.
                string errorMessage = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errorMessage, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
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
        /// Reseting has insert script property on Static Data GUI.
        /// </summary>
        /// <param name="srv">Server name.</param>
        /// <param name="db">Database name.</param>
        internal void StaticDataResetData(string srv, string db)
        {
            DatabaseMappingInfo dbMI = ModelWrapperContainer.GetDatabaseMapping(srv, db);
            // The matching items are copied with ToList before the flag is cleared, so the loop
            // does not enumerate a filter over the property it changes. Every item in the filtered
            // collection ends with HasInsertScript false.
            var list = dbMI.Map.FilteredObjectsCollection.Where(o => o.HasInsertScript).ToList();
            foreach (var item in list)
            {
                item.HasInsertScript = false;
            }
        }
    }
}
