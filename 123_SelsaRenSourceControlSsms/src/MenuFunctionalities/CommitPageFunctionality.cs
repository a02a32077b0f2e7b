/*
 * Drives the Action Center tool window for a database linked to source control.
 * PrepareAndShowCommitPage creates or reuses the window through ShowCommitPageToolWindow, then
 * starts a background task in which CompareEverythingBeforeCommit gets the latest repository state
 * and compares it with the database. A continuation hands the result to PrepareActionCenter, which
 * fills the grid. The window's events come back into this class: apply, undo, refresh, branch
 * change and the offline label each reload the page by calling PrepareAndShowCommitPage again. The
 * fields shared by these paths are the Action Center control, its window, the current cancellation
 * source, the cached branch list and the dedicated-model permission flag.
 */
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Threading;
using System.Text;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using Newtonsoft.Json;
using SelsaRen.Common.SC;
using Process = System.Diagnostics.Process;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    internal class CommitPageFunctionality
    {
        readonly DTE2 m_dte;
        readonly AddIn m_addInInst;
        /// <summary>
        /// Replaced by a new source on every PrepareAndShowCommitPage call and set back to null by
        /// that call's continuation, so it is non-null only while a comparison is running.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;
        /// <summary>
        /// Set only for the dedicated database model, from SsmsHelper.CanCommitOtherChanges. When
        /// false, the apply handler refuses commits that would touch objects edited in other users'
        /// commits.
        /// </summary>
        private bool m_canCommitOtherChanges;
        /// <summary>
        /// Null until the first ShowCommitPageToolWindow call creates the control. After that the
        /// same instance is reused and its event handlers are never attached a second time.
        /// </summary>
        private ActionCenter m_actionCenter;
        /// <summary>
        /// EnvDTE window that hosts the Action Center. It is resized and shown on reuse, and set to
        /// float when the control asks for a custom size.
        /// </summary>
        private Window m_commitPageWnd;
        /// <summary>
        /// Object Explorer node set through ObjName. PrepareActionCenter reads its Name when an
        /// undo-checkout is requested, so it must be set before such a call.
        /// </summary>
        private SsmsNodeContext m_objName;
        /// <summary>
        /// Objects already committed through ManageChangesSingle since the last page load.
        /// PrepareAndShowCommitPage replaces it with an empty list on every load.
        /// </summary>
        private List<IObjectMappingInfo> m_tempList = new List<IObjectMappingInfo>();
        /// <summary>
        /// Cache of the last branch list fetched from Git. GetGitBranches asks the repository again
        /// only when this cache is empty or a refresh is forced.
        /// </summary>
        private List<string> m_previousBranchList = new List<string>();
        private readonly Func<Control, bool, Dictionary<object, Control>> m_showActionCenter;
        /// <summary>
        /// Receives the object created by CreateToolWindow2 through a ref argument. It is cleared
        /// at the start of each ShowCommitPageToolWindow call.
        /// </summary>
        private object m_acObject;
        /// <summary>
        /// Full path to an external diff viewer in the same folder as this assembly. It is launched
        /// only when a script is too large to show inside the Action Center.
        /// </summary>
        private readonly string m_path = PathHelper.Combine(PathNormalizeType.LocalDelimiter,
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "SelsaRen.MergeDiffExternalView.exe");

        /// <summary>
        /// This constructor keeps the add-in instance, which CreateToolWindow2 needs when the tool
        /// window is first created.
        /// </summary>
        public CommitPageFunctionality(DTE2 dte, AddIn addin)
        {
            m_dte = dte;
            m_addInInst = addin;
        }

        /// <summary>
        /// This constructor keeps a delegate that shows the Action Center and does not set the
        /// add-in instance.
        /// </summary>
        public CommitPageFunctionality(DTE2 dte, Func<Control, bool, Dictionary<object, Control>> showActionCenter)
        {
            m_dte = dte;
            m_showActionCenter = showActionCenter;
        }

        #region Properties
        
        protected internal ActionCenter ActionCenter
        {
            get { return m_actionCenter; }
        }

        protected internal Window CommitPageWindow
        {
            get { return m_commitPageWnd; }
        }

        /// <summary>
        /// Asks the Visual Studio UI shell for the frame of the tool window whose GUID matches the
        /// one passed to CreateToolWindow2. Returns null when the shell service cannot be obtained.
        /// </summary>
        protected internal object WindowFrame
        {
            get
            {
                var shell = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsUIShell)) as Microsoft.VisualStudio.Shell.Interop.IVsUIShell;
                if (shell == null)
                    return null;
                // Must stay identical to the GUID string used in CreateToolWindow2 in
                // ShowCommitPageToolWindow, or the lookup will not find the Action Center frame.
                var toolWindow = new Guid("{47DCF503-17F0-4CD9-910D-CBECC02F272F}");
                Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame;
                // FTW_fFindFirst only looks for an existing frame and does not create one, so this
                // property never opens the window.
                shell.FindToolWindow((uint)Microsoft.VisualStudio.Shell.Interop.__VSFINDTOOLWIN.FTW_fFindFirst, ref toolWindow, out frame);
                return frame;
            }
        }

        /// <summary>
        /// Exposes the source of the running comparison so that callers can cancel it. It is null
        /// when no load is in progress.
        /// </summary>
        protected internal CancellationTokenSource CancellationTokenSource
        {
            get { return m_cancellationTokenSource; }
        }

        /// <summary>
        /// Write-only. PrepareActionCenter uses the value for undo-checkout, so set it before
        /// calling PrepareAndShowCommitPage with isUndoCheckOut.
        /// </summary>
        protected internal SsmsNodeContext ObjName
        {
            set { m_objName = value; }
        }
        #endregion

        /// <summary>
        /// Loads settings for action center from application options
        /// </summary>
        /// <param name="scType"> </param>
        public void LoadActionCenterOptions(string scType)
        {
            // When the source control type is a working folder used as the repository, comments
            // are neither required nor shown, whatever the options say. Both flags are recomputed
            // on every load because the type depends on the mapping passed in. Requires
            // m_actionCenter to exist, so call it only after ShowCommitPageToolWindow.
            m_actionCenter.RequireComment = !SsmsCommandTarget.IsWorkingFolderAsRepository(scType) &&
                                            SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.RequireComment;
            m_actionCenter.ShowCommentBlock = !SsmsCommandTarget.IsWorkingFolderAsRepository(scType) &&
                                              SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.ShowCommentBlock;
            m_actionCenter.ShowDiffsOnly = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.ShowDifferentRows;
            m_actionCenter.DefaultTool = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.DefaultMergingTool;
            m_actionCenter.ShowDiffAs = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.ShowDifferencesAs;
            // The merge tool paths go into the static MergeToolSettings. The three MergeDiffTool
            // default-path handlers below write the user's choices back to the same options, and
            // this method reads them again on the next load.
            MergeToolSettings.KDiffPath = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.KDiff3ToolPath;
            MergeToolSettings.BeyCompPath = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.BeyondCompareToolPath;
            MergeToolSettings.ExamDiffPath = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.ExamDiffProToolPath;
        }

        /// <summary>
        /// Prepares and shows commit page
        /// </summary>
        /// <param name="dmi">database mapping info</param>
        /// <param name="isGetLatest">determines if get latest functionality needs to get executed after the Action Center is filled</param>
        /// <param name="isFirstOpening">determines if AC is being opened after clicking commit manager or status is different in AC</param>
        /// <param name="isUndoCheckOut">determines if undo checkout functionality needs to get executed after the Action Center is filled</param>
        internal void PrepareAndShowCommitPage(IDatabaseMappingInfo dmi, bool isGetLatest = false, bool isUndoCheckOut = false, bool isFirstOpening = false)
        {
            try
            {
                var serverName = dmi.DatabaseInfo.ServerName;
                var dbName = dmi.DatabaseInfo.DatabaseName;
                var scType = dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType;
                // The model enum's name is tested for the text "Dedicated". Any other model is
                // reported as "Shared" to RepoInfoWrapper.
                var dbType = dmi.DatabaseSCConnectionInfo.DatabaseModel.ToString().Contains("Dedicated") ? "Dedicated" : "Shared";
                // Each load starts a fresh session, so an object committed singly before a reload
                // is treated as new again by ManageChangesSingle.
                m_tempList = new List<IObjectMappingInfo>();
                List<SharedObject> editedObjects = new List<SharedObject>();
                // A new source is created for each load. The field keeps pointing at it so that
                // CompareEverythingBeforeCommit and external callers can cancel this particular
                // run.
                m_cancellationTokenSource = new CancellationTokenSource();
                CancellationToken ct = m_cancellationTokenSource.Token;
                
                // Edited objects and the commit-others permission are read only for the dedicated
                // model. In the shared model editedObjects stays empty and m_canCommitOtherChanges
                // keeps whatever value it had before.
                if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
                {
                    m_canCommitOtherChanges = SsmsHelper.CanCommitOtherChanges(dmi);
                    editedObjects = SsmsHelper.GetEditedObjects(dmi);
                }

                string activeBranch;
                List<string> branchesList;
                // For non-Git mappings both outputs come back null, and RepoInfo is built with no
                // branch information.
                GetGitBranches(dmi, out activeBranch, out branchesList);

                // Must run before PrepareControlForLoadingData and LoadActionCenterOptions,
                // because on the very first call this step is what creates m_actionCenter.
                ShowCommitPageToolWindow(dmi);
                RepoInfo currentRepoInfo = new RepoInfo(new RepoInfoWrapper(serverName, dbName, dbType, dmi.ScConnectionInfo.ScConnectionInfo), activeBranch, branchesList);
                bool onCommitManager = false;
                m_actionCenter.PrepareControlForLoadingData(currentRepoInfo, ServiceCache.MainShellWindow, onCommitManager);
                LoadActionCenterOptions(scType);
                // The task is created unstarted so that the continuation below can be attached
                // before any work runs. It is also given the token, so a cancellation before it
                // starts leaves it in the Canceled state without running the body.
                Task<IDatabaseMappingInfo> compareTask = new Task<IDatabaseMappingInfo>(o =>
                {
                    CompareEverythingBeforeCommit(ct, o as IDatabaseMappingInfo);
                    // Throwing with the task's own token makes the task end as Canceled rather
                    // than Faulted. The continuation relies on that status to decide what to do.
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }
                    return dmi;
                }, dmi, ct);

                // Passing CancellationToken.None means the continuation runs whatever the outcome,
                // so the toolbar button is re-enabled and the source cleared even after a
                // cancellation or an error.
                compareTask.ContinueWith(t =>
                {
                    LogHelper.LogInformation(string.Format("Continuation task started:{0}:", t.Status));
                    // A task that completed normally fills the grid. A canceled or faulted task
                    // only removes the loading bar and leaves the previous grid contents in place.
                    switch (t.Status)
                    {
                        case TaskStatus.RanToCompletion:
                            PrepareActionCenter(dmi, isGetLatest, isUndoCheckOut, isFirstOpening, editedObjects, compareTask);
                            break;
                        case TaskStatus.Canceled:
                        case TaskStatus.Faulted:
                            m_actionCenter.HideTheLoadingBar();
                            break;
                    }
                    // Clears the field to mark that no comparison is in progress any more.
                    m_cancellationTokenSource = null;
                    // Re-enables the toolbar button that the offline-label handler disabled before
                    // reconnecting.
                    SsmsCommandTarget.EnableActionCenterToolbarBtn(true);
                    m_actionCenter.SetCommentLength(compareTask.Result.GetMaxCommentLength);
                    LogHelper.LogInformation("Continuation task ended");
                }
                , CancellationToken.None);

                // The task is started last, after the continuation is in place.
                compareTask.Start();
            }
            catch (Exception ex)
            {
                // This catch only covers the synchronous setup. Errors inside the comparison task
                // surface through the continuation's status instead.
                if (SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Started) SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                LogHelper.LogException("Error in CPF::PASCP", ex);
            }
        }

        /// <summary>
        /// gets active branch and list of branches if needed
        /// </summary>
        /// <param name="dmi">database mapping info</param>
        /// <param name="activeBranch">active branch</param>
        /// <param name="branchesList">list of branches</param>
        /// <param name="refreshList">if true fresh list will get requested from git</param>
        private void GetGitBranches(IDatabaseMappingInfo dmi, out string activeBranch, out List<string> branchesList, bool refreshList = false)
        {
            // Both outputs start as null so that the early returns for non-Git or non-native
            // systems leave the caller with no branch data.
            activeBranch = null;
            branchesList = null;

            // Only Git mappings served through NativeSCControl have an implementor that exposes
            // branches.
            if (dmi.DatabaseSCConnectionInfo.SourceControlType != "Git")
                return;

            var nativeSCSystem = dmi.SourceControlSystemForDB as NativeSCControl;
            if (nativeSCSystem == null)
                return;

            activeBranch = nativeSCSystem.SCSystem.Implementor.Activebranch;

            // The repository is asked for branches only when a refresh is forced or the cache is
            // empty. Otherwise the cached list is reused, and the active branch is taken as
            // reported without being checked against it.
            if (refreshList || !m_previousBranchList.Any())
            {
                branchesList = nativeSCSystem.SCSystem.Implementor.BranchesList;
                m_previousBranchList = new List<string>(branchesList);
                // If the active branch is missing from a freshly fetched list, the code falls back
                // to "master" and writes that name to both the implementor and the mapping. For
                // example, with an active branch of "feature" and a list of ["master", "dev"],
                // both end up set to "master".
                if (!branchesList.Contains(activeBranch))
                {
                    activeBranch = "master";
                    nativeSCSystem.SCSystem.Implementor.Activebranch = activeBranch;
                    dmi.DatabaseSCConnectionInfo.Branch = activeBranch;
                }
            }
            // On the cached path branchesList is still null at this point. It receives a copy, so
            // the caller cannot change the cache through it.
            if (branchesList == null)
            {
                branchesList = new List<string>(m_previousBranchList);
            }
        }

        internal void TryToReconnectToRepository(IDatabaseMappingInfo dmi)
        {
            // Clearing the cached source control system and marking the connection available lets
            // the next GetLatestFromSourceControl attempt a real connection. That call then sets
            // the availability flag again from its actual result.
            dmi.SourceControlSystemForDB = null;
            dmi.RepoConnectionChecker.RepositoryConnectionAvailable = true;
            dmi.ScConnectionInfo.LinkedDatabaseInOffline = false;
            PrepareAndShowCommitPage(dmi);
        }

        internal void ManageChangesSingle(SsmsNodeContext context, string comment, bool isCommit)
        {
            // Commits or syncs one Object Explorer object without going through the grid. The
            // mapping is looked up from the node's server and database.
            var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
            List<ICommitPageObject> commitPageDatasource = new List<ICommitPageObject>();
            var obj = WrapperContainer.GetObject(context);
            
            // Reads the object from the database again and uses its current class, schema and name
            // to find the source-control mapping. Objects without a SQL 2005 schema are looked up
            // with an empty schema name.
            var sqlSchemaScopedObject = dmi.DatabaseInfo.GetSqlObjectRefreshed(obj.ObjectType, obj.Schema, obj.NamedObject.Name);
            var obj2005 = sqlSchemaScopedObject as SelsaRen.Common.Scripting.ISql2005SchemaScopedObject;
            var schemaName = obj2005 == null ? string.Empty: obj2005.SchemaName; 
            
            obj = dmi.MappedObjects.GetObjectMapping(sqlSchemaScopedObject.ObjectClass, schemaName, sqlSchemaScopedObject.Name);
            // NewName returns the mapping to use for the object under the owner and name it has
            // now. The rest of the method works on the returned mapping.
            obj = dmi.NewName(obj, sqlSchemaScopedObject.ObjectClass, sqlSchemaScopedObject.Owner, sqlSchemaScopedObject.Name);

            // Anything that is not a first commit in this session is treated as a changed file.
            ChangeType ct = ChangeType.DifferentFile;
            
            // On the first commit of an object in this session it is remembered. It is marked
            // OnlyInDatabase when it has no source control item yet. A second commit of the same
            // object before a reload keeps DifferentFile.
            if (isCommit && !m_tempList.Contains(obj))
            {
                m_tempList.Add(obj);
                ct = obj.SourceControlItemForSCE == null ? ChangeType.OnlyInDatabase : ChangeType.DifferentFile;
            }
            CommitPageObject cpo = new CommitPageObject(true, obj.RelativePath, obj.Name, obj.Schema, obj.ObjectType, ct, SsmsHelper.IsDatabaseModelShared(context), obj.HasInsertScript);
            commitPageDatasource.Add(cpo);

            // Without a repository connection, only distributed systems can commit, because they
            // can commit locally. Non-distributed systems show a message and stop here.
            if (commitPageDatasource.Count > 0 && !dmi.RepoConnectionChecker.RepositoryConnectionAvailable && !Utility.IsCurrentSCSystemDistributed(dmi))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_COMMIT_OFFLINE_WITH_NONDISTRIBUTED_SC, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // In the dedicated model, objects of Unknown or Schema type are blocked while an
            // uncommitted migration script with their unique id exists. The check runs only when
            // the object has a non-empty migration script id.
            if (!SsmsHelper.IsDatabaseModelShared(context))
            {
                if (cpo.ObjectType == SelsaRen.Common.Scripting.SqlObjClass.Unknown || cpo.ObjectType == SelsaRen.Common.Scripting.SqlObjClass.Schema)
                {
                    var objectHasMigScriptFile = false;
                    if (obj.MigrationScriptUniqueId != Guid.Empty)
                    {
                        var files = Utility.GetMigScriptsFolderFiles(PathHelper.Combine(PathNormalizeType.LocalDelimiter, dmi.MigrationScriptsPath));
                        foreach (var file in files)
                        {
                            // Every file in the migration scripts folder is read as JSON. The
                            // search stops at the first one whose UniqueId matches and that is not
                            // yet committed.
                            var migScriptContent = JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(file));
                            if (migScriptContent.UniqueId == obj.MigrationScriptUniqueId && !migScriptContent.Commited)
                            {
                                objectHasMigScriptFile = true;
                                break;
                            }
                        }
                    }

                    if (objectHasMigScriptFile)
                    {
                        MetroMessageSC.Warning(ServiceCache.MainShellWindow, GuiStrings.COMMITT_NOT_ALLOWED_WHILE_MIG_EXISTS_FOR_THAT_OBJ, MessageBoxButtons.OK);
                        return;
                    }
                }
            }
            // A new GUID folder under the temp path, so separate runs never share script files.
            string scriptFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            // Passes no migration script commit or apply handlers, so this single-object path
            // handles the object's own script only.
            var sourceControlOperation = new SourceControlOperation(ServiceCache.MainShellWindow, dmi, scriptFolderPath, null, null);

            // isCommit chooses between committing the object to the repository and syncing the
            // database from the repository.
            if (isCommit)
                sourceControlOperation.CommitToSourceControl(commitPageDatasource, comment);
            else
                sourceControlOperation.SyncDatabaseAndSourceControl(commitPageDatasource);
        }

        /// <summary>
        /// gets latest from repo, gets everything from repo and local, compares it and prepares datasource for action center
        /// </summary>
        /// <param name="cancellationToken">cancellation token from asynctask, used to verify for cancellation request</param>
        /// <param name="dmi">database mapping info</param>
        private void CompareEverythingBeforeCommit(CancellationToken cancellationToken, IDatabaseMappingInfo dmi)
        {
            try
            {
                // Stops early if cancellation was requested before the task body got here.
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                // Runs on the task thread. The loading message is updated before the slow
                // get-latest step.
                m_actionCenter.SetLoadingMessage(GuiStrings.COMMIT_PAGE_LOADING_SC_ITEMS);
                try
                {
                    var sourceControl = dmi.SourceControlSystemForDB;
                    // Getting the latest files also tests the connection. The return value becomes
                    // the new availability flag, and the current flag is passed in so the call
                    // knows whether it is working offline.
                    dmi.RepoConnectionChecker.RepositoryConnectionAvailable = sourceControl.GetLatestFromSourceControl(dmi.RepoConnectionChecker.RepositoryConnectionAvailable, ServiceCache.MainShellWindow);
                }
                catch (RepoAvailabilityException)
                {
                    // An unreachable repository does not stop the load. The page continues in
                    // offline mode and compares against the local copy.
                    dmi.RepoConnectionChecker.RepositoryConnectionAvailable = false;
                }
                catch (OperationCanceledException)
                {
                    // A cancellation raised by get-latest, for example one the user chose in a
                    // dialog, is passed on to this run's source. Throwing with the token then ends
                    // the task as Canceled rather than Faulted.
                    m_cancellationTokenSource.Cancel();
                    cancellationToken.ThrowIfCancellationRequested();
                }
                // The comparison fills the Action Center's data and checks the token itself, so a
                // cancellation can also arrive from here.
                Utility.CompareObjectsForCommitPage(m_actionCenter, cancellationToken);
                // Per-object comparison errors are collected rather than thrown. The user gets one
                // warning and the rest of the comparison is still used.
                if (Utility.ErrorsComparingObjects)
                    MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.WARNING_ERROR_WHILE_COMPARING, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown without logging or a message box, so a canceled load
                // stays silent.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error is logged and shown, then rethrown so the task faults and the
                // continuation only hides the loading bar.
                LogHelper.LogException("Error in SsmsCT::CompareEverythingBeforeCommit", ex);
                MetroMessageSC.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// initializes action center and registers event handlers if it is not initialized
        /// </summary>
        /// <param name="dmi">database mapping info</param>
        private void ShowCommitPageToolWindow(IDatabaseMappingInfo dmi)
        {
            // Cleared on every call. It only matters on the creation path, where CreateToolWindow2
            // fills it.
            m_acObject = null;

            // When the control already exists, it is reset to an empty, disabled state for the new
            // load instead of being created again. Handlers stay attached from the first creation.
            if (m_actionCenter != null)
            {
                m_actionCenter.Enabled = true;
                m_actionCenter.ShowRefreshInfo(false);
                m_actionCenter.SetHeaders(SelsaRen.SourceControlUI.ResourceHelper.Local, SelsaRen.SourceControlUI.ResourceHelper.Repository);
                m_actionCenter.SetTextToCompare(string.Empty, string.Empty, SelsaRen.Common.Scripting.SqlObjClass.All, false);
                m_actionCenter.HideConflictControls();
                m_actionCenter.DisableButtonsAndComment();
                // If either dimension is below 650 by 400, both are reset. For example, a window
                // of 800 by 300 becomes 650 by 400.
                if (m_commitPageWnd.Width < 650 || m_commitPageWnd.Height < 400)
                {
                    m_commitPageWnd.Width = 650;
                    m_commitPageWnd.Height = 400;
                }
                m_commitPageWnd.Visible = true;
                m_actionCenter.Dmi = dmi;
                // With the linked database offline, the label receives false (the negation of
                // true), so the page shows offline whatever the repository state is. Otherwise the
                // current repository availability is used.
                if (!dmi.ScConnectionInfo.LinkedDatabaseInOffline)
                    m_actionCenter.SetWorkingOfflineLabel(dmi.RepoConnectionChecker.RepositoryConnectionAvailable, Utility.IsCurrentSCSystemDistributed(dmi));
                else
                    m_actionCenter.SetWorkingOfflineLabel(!dmi.ScConnectionInfo.LinkedDatabaseInOffline, Utility.IsCurrentSCSystemDistributed(dmi));
                // The Initializer is stopped if it was started, on each exit path of this method,
                // including the catch below.
                if (SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Started) SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                return;
            }

            try
            {
                // The assembly that holds ActionCenter is found among the already loaded
                // assemblies by its simple name. If it is not loaded, assembly is null and the
                // Location access throws, which the catch below logs.
                var windows2 = (Windows2)m_dte.Windows;
                var assembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(loadedAssembly => loadedAssembly.GetName().Name == "SelsaRen.SourceControlUI");

                // Hosts the ActionCenter type from that assembly in a new tool window. The GUID
                // string is the same one WindowFrame searches for.
                m_commitPageWnd = windows2.CreateToolWindow2(m_addInInst, assembly.Location, typeof(ActionCenter).FullName, "Action center", "{47DCF503-17F0-4CD9-910D-CBECC02F272F}", ref m_acObject);

                // The object returned through m_acObject is the control instance itself, which
                // becomes the reused m_actionCenter.
                m_actionCenter = (ActionCenter)m_acObject;

                m_actionCenter.Dmi = dmi;
                // These subscriptions run only on this creation path, so each handler is attached
                // to the control once for the life of this object.
                m_actionCenter.ApplyButtonClicked += ActionCenterApplyButtonClicked;
                m_actionCenter.UndoButtonClicked += ActionCenterUndoButtonClicked;
                m_actionCenter.RefreshButtonClicked += ActionCenterRefreshButtonClicked;
                m_actionCenter.GridExDifferencesSelection += ActionCenterGridExDifferencesSelectionChanged;
                m_actionCenter.OfflineLabelClicked += ActionCenterOfflineLabelClicked;
                m_actionCenter.ActionCenterSizeChange += ActionCenterActionCenterSizeChange;
                // The static data and migration script helpers are created here and kept alive by
                // the event delegates that refer to them.
                var msd = new ManageStaticData(m_actionCenter);
                m_actionCenter.MapAndRecompareStaticDataRow += msd.ActionCenterMapAndRecompareStaticDataRow;
                m_actionCenter.MergeDiffTool.BeyondCompareDefaultPath += MergeDiffTool_BeyondCompareDefaultPath;
                m_actionCenter.MergeDiffTool.ExamDiffProDefaultPath += MergeDiffTool_ExamDiffProDefaultPath;
                m_actionCenter.MergeDiffTool.KDiffProDefaultPath += MergeDiffTool_KDiffProDefaultPath;
                // The merge tool stores its settings in the same folder as the application options
                // file.
                m_actionCenter.MergeDiffTool.OptionsFilePath = Path.GetDirectoryName(SelsaRen.SourceControlTool.Options.ApplicationOptions.OptionsFilePath);
                m_actionCenter.ActiveBranchChanged += ActionCenterActiveBranchChanged;
                m_actionCenter.GetGitBranches += ActionCenterGetGitBranches;
                var mms = new ManageMigrationScripts(m_actionCenter);
                m_actionCenter.OpenNewQueryWindow += mms.ActionCenterOpenNewQueryWindow;

                // The window is docked and shown. It is not linkable to other windows.
                if (m_commitPageWnd != null)
                {
                    m_commitPageWnd.IsFloating = false;
                    m_commitPageWnd.Linkable = false;
                    m_commitPageWnd.Visible = true;
                }
                if (SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Started) SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                // A new window shows offline only when the linked database is flagged offline,
                // because the negated flag is passed as the availability argument.
                m_actionCenter.SetWorkingOfflineLabel(!dmi.ScConnectionInfo.LinkedDatabaseInOffline, Utility.IsCurrentSCSystemDistributed(dmi));
            }
            catch (Exception ex)
            {
                // A failure while creating the window is logged but not rethrown. The caller then
                // goes on to use m_actionCenter, which may still be null.
                if (SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Started) SelsaRen.SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                LogHelper.LogException("Error in SsmsCT::ShowToolWindow", ex);
            }
        }

        /// <summary>
        /// Each default-path handler stores the chosen tool path in the internal options.
        /// LoadActionCenterOptions copies it into MergeToolSettings on the next load.
        /// </summary>
        private void MergeDiffTool_KDiffProDefaultPath(string kDiffSettings)
        {
            SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.KDiff3ToolPath = kDiffSettings; 
        }

        private void MergeDiffTool_ExamDiffProDefaultPath(string examDiffSettings)
        {
            SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.ExamDiffProToolPath = examDiffSettings; 
        }

        private void MergeDiffTool_BeyondCompareDefaultPath(string beyCompSettings)
        {
            SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.BeyondCompareToolPath = beyCompSettings;
        }

        /// <summary>
        /// Tries to reconnect to repository
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="dmi"></param>
        private void ActionCenterOfflineLabelClicked(object sender, IDatabaseMappingInfo dmi)
        {
            // The toolbar button stays disabled until the continuation of the reload started by
            // TryToReconnectToRepository enables it again.
            SsmsCommandTarget.EnableActionCenterToolbarBtn(false);
            TryToReconnectToRepository(dmi);
        }

        /// <summary>
        /// Reads the checked rows and their actions from the grid, runs a series of checks that can
        /// each stop the action, then commits to the repository and syncs the database in one
        /// operation before reloading the page.
        /// </summary>
        private void ActionCenterApplyButtonClicked(IDatabaseMappingInfo dmi)
        {
            try
            {
                var changesForSC = new List<ICommitPageObject>();
                var changesForDatabase = new List<ICommitPageObject>();
                bool customScriptsGet = false;

                // The grid's current rows are copied into the mapping first, because the helpers
                // below and PreventActionWithoutDDLChange read dmi.CommitPageDatasource.
                dmi.CommitPageDatasource = m_actionCenter.GetCommitPageDatasource();

                var conflictedObjects = new List<string>();
                var differentObjects = new List<string>();

                // Splits checked rows into repository and database lists, collects names that
                // still need resolution, and reports whether a custom scripts folder is needed.
                customScriptsGet = GetObjectsBasedOnActionType(dmi, changesForSC, changesForDatabase, customScriptsGet,
                    conflictedObjects, differentObjects);

                // One GUID temp folder backs both the migration script commit and apply steps, so
                // they share the same files.
                string localTempMigrationScriptsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                var migrationCommonFunc = new MigrationScriptsCommon(new FileSystem(localTempMigrationScriptsPath));
                var migrationScriptCommitFunc = new CommitMigrationScripts(dmi, migrationCommonFunc, ServiceCache.MainShellWindow);

                // This returns true only for an offline, non-distributed commit. Conflicts and
                // differences only raise warnings there, but any such name makes the condition
                // below false, so the action stops anyway.
                if (PreventCommitIfNeeded(changesForSC, dmi, conflictedObjects, differentObjects))
                {
                    return;
                }

                // Stops when a custom scripts folder is needed, none is configured, and the user
                // cancels the folder dialog.
                if (SetCustomScriptPathIfNeeded(customScriptsGet, dmi))
                {
                    return;
                }
                // Proceeds only when at least one list has work and no row is left with a pending
                // resolution.
                if (changesForSC.Count > 0 && differentObjects.Count == 0 && conflictedObjects.Count == 0 ||
                    changesForDatabase.Count > 0 && differentObjects.Count == 0 && conflictedObjects.Count == 0)
                {
                    // Static data rows cannot be committed, or applied in the next check, while
                    // their table's own schema change is left unchecked.
                    if (PreventActionWithoutDDLChange(changesForSC, dmi, "commit"))
                    {
                        return;
                    };

                    if (PreventActionWithoutDDLChange(changesForDatabase, dmi, "apply"))
                    {
                        return;
                    };

                    // Migration script rules are checked before any write. A rule violation is
                    // shown to the user and cancels the action.
                    if (!IsCommitPossible(migrationScriptCommitFunc))
                    {
                        return;
                    };

                    // In the dedicated model, a commit may not override objects edited in another
                    // user's commit unless m_canCommitOtherChanges allows it.
                    if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
                    {
                        if (!m_canCommitOtherChanges)
                        {
                            var modifiedObject = Utility.CheckIfOtherUsersChangesAreAffected(changesForSC, dmi);
                            if (modifiedObject != null)
                            {
                                string objectName = string.IsNullOrEmpty(modifiedObject.Schema) ? modifiedObject.Name : modifiedObject.Schema + "." + modifiedObject.Name;
                                MetroMessageSC.Info(ServiceCache.MainShellWindow, string.Format(GuiStrings.OBJECT_EDITED_BY_ANOTHER_COMMIT, objectName, modifiedObject.User));
                                return;
                            }
                        }

                        // Database changes in the dedicated model go through an extra object check
                        // that can cancel the apply.
                        if (changesForDatabase.Count > 0 && Utility.ReturnAfterCheckingObjects(changesForDatabase, dmi))
                            return;
                    }

                    string comment = m_actionCenter.Comment; // this returns the AC comment

                    // A comment is enforced only when something goes to the repository, the
                    // repository is not a working folder, and the option requires it. A comment of
                    // only whitespace counts as missing and is cleared in the control.
                    if (changesForSC.Count > 0 && !SsmsCommandTarget.IsWorkingFolderAsRepository(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType) &&
                        SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.RequireComment)
                    {
                        if (comment == null || comment.Trim() == string.Empty)
                        {
                            MetroMessageSC.Info(ServiceCache.MainShellWindow,
                                                GuiStrings.COMMENT_REQUIRED);
                            m_actionCenter.Comment = string.Empty;
                            return;
                        }
                    }

                    // A temporary database with a GUID name such as SelsaRen_Temp_<guid> is passed
                    // to the migration script apply step, so runs never share a name.
                    var sqlDatabase = new SqlDatabase(new SelsaRen.Common.Db.CurrentSession(dmi.CurrentSession)
                    {
                        DatabaseName = string.Format("SelsaRen_Temp_{0}", Guid.NewGuid())
                    }, true);
                    // Database-side migration scripts are applied with the temporary database and
                    // the same temp folder as the commit step.
                    var migrationScriptApplyFunc = new ApplyMigrationScriptChanges(dmi, changesForDatabase, sqlDatabase, new FileSystem(localTempMigrationScriptsPath));

                    var so = new SourceControlOperation(ServiceCache.MainShellWindow, dmi, localTempMigrationScriptsPath, migrationScriptCommitFunc, migrationScriptApplyFunc);

                    // The repository commit runs before the database sync. Each call receives only
                    // its own list, and either list may be empty.
                    so.CommitToSourceControl(changesForSC, comment);
                    so.SyncDatabaseAndSourceControl(changesForDatabase);
                    m_actionCenter.DisableButtonsAndComment();
                    // Reloads the page so the grid reflects the new state after both operations.
                    PrepareAndShowCommitPage(dmi);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one rethrown by IsCommitPossible, is logged here and not
                // shown to the user.
                LogHelper.LogException("Error in CommitPageFunctionality::ActionCenterApplyButtonClicked {0}", ex);
            }
        }

        /// <summary>
        /// Checks if change of static data table is being applied without change in the table schema
        /// </summary>
        /// <param name="changesForSC"> </param>
        /// <param name="dmi"></param>
        /// <param name="action">Action (commit/apply) to be displayed in the message box</param>
        /// <returns></returns>
        private bool PreventActionWithoutDDLChange(IEnumerable<ICommitPageObject> changesForSC, IDatabaseMappingInfo dmi, string action)
        {
            // Static data rows are named after their table with a " [Data]" suffix. The suffix is
            // cut off to get the table. For example, schema "dbo" with name "Orders [Data]" gives
            // "dbo.Orders".
            List<string> tablesWithStatic = changesForSC
                .Where(cpo => cpo.ObjectType == (SelsaRen.Common.Scripting.SqlObjClass) ObjectClassType.UserTableStatic)
                .Select(cpo => new {cpo, name = cpo.Name.Substring(0, cpo.Name.IndexOf(" [Data]", StringComparison.Ordinal))})
                .Select(a => a.cpo.Schema + "." + a.name).ToList();

            // Blocks when any such table appears as an unchecked row in the whole grid, meaning
            // its schema change would be left out while its data goes through. The action word is
            // put into the message.
            if (dmi.CommitPageDatasource.Where(cpo => !cpo.CheckedForProcessing).Any(cpo => tablesWithStatic.Contains(cpo.Schema + "." + cpo.Name)))
            {
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, string.Format(GuiStrings.STATIC_DATA_RESTRICT_INFO, action), MessageBoxButtons.OK);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets objects for commit and database
        /// </summary>
        /// <param name="dmi"></param>
        /// <param name="changesForSC"></param>
        /// <param name="changesForDatabase"></param>
        /// <param name="customScriptsGet"></param>
        /// <param name="conflictedObjects"></param>
        /// <param name="differentObjects"></param>
        private bool GetObjectsBasedOnActionType(IDatabaseMappingInfo dmi, ICollection<ICommitPageObject> changesForSC, ICollection<ICommitPageObject> changesForDatabase, bool customScriptsGet, ICollection<string> conflictedObjects, ICollection<string> differentObjects)
        {
            // Rows that are unchecked or have no action are ignored. The others go to one or both
            // lists by action type.
            foreach (var cpo in dmi.CommitPageDatasource)
            {
                if (!cpo.CheckedForProcessing) continue;
                var actionType = cpo.ActionType;
                if (!actionType.HasValue) continue;

                switch (actionType)
                {
                    case ActionType.CommitToSourceControl:
                        changesForSC.Add(cpo);
                        break;
                    case ActionType.CommitToDatabase:
                        changesForDatabase.Add(cpo);
                        // For script rows of type All, the flag becomes true unless the path is
                        // under MigrationScripts. Each such row overwrites the flag, so it
                        // reflects the last one. For example, a CustomScripts row followed by a
                        // MigrationScripts row leaves false.
                        if (cpo.ObjectType == SelsaRen.Common.Scripting.SqlObjClass.All)
                        {
                            customScriptsGet = !cpo.ObjectPath.StartsWith(@"MigrationScripts");
                        }
                        break;
                    // Rows marked to go both ways end up in both lists, so they are both committed
                    // and applied.
                    case ActionType.CommitBoth:
                        changesForSC.Add(cpo);
                        changesForDatabase.Add(cpo);
                        break;
                    case ActionType.PendingResolution:
                        // Rows still waiting for a decision contribute only their names, to block
                        // the apply and to build the warnings.
                        GetObjectsWithPendingResolution(cpo, conflictedObjects, differentObjects);
                        break;
                }
            }
            return customScriptsGet;
        }

        /// <summary>
        /// Sets custom script path if needed
        /// </summary>
        /// <param name="dmi"> </param>
        /// <param name="customScriptsGet"></param>
        /// <returns></returns>
        private bool SetCustomScriptPathIfNeeded(bool customScriptsGet, IDatabaseMappingInfo dmi)
        {
            // Returns true only when a custom scripts folder is needed, none is set, and the user
            // cancels the dialog. A chosen folder is saved on the connection info and the action
            // continues.
            if (!customScriptsGet)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation))
            {
                return false;
            }
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog {Description = GuiStrings.SELECT_DIR_WITH_CONTENT_UNDER_SC};
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                dmi.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation = folderBrowserDialog.SelectedPath;
            }
            else
            {
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, GuiStrings.CUSTOM_SCRIPTS_ERROR_PATH, MessageBoxButtons.OK);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the blocking message for offline commits and the warnings about unresolved rows.
        /// Only the offline case returns true.
        /// </summary>
        private bool PreventCommitIfNeeded(IReadOnlyCollection<ICommitPageObject> changesForSC, IDatabaseMappingInfo dmi, IReadOnlyList<string> conflictedObjects, IReadOnlyList<string> differentObjects)
        {
            // The same offline rule as in ManageChangesSingle: a non-distributed system cannot
            // commit while the repository is unreachable.
            if (changesForSC.Count > 0 && !dmi.RepoConnectionChecker.RepositoryConnectionAvailable && !Utility.IsCurrentSCSystemDistributed(dmi))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_COMMIT_OFFLINE_WITH_NONDISTRIBUTED_SC, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }

            // For one name the plural slots are left empty. For several, "s" and "s:" are passed,
            // and the names are appended as they are, since every entry after the first already
            // starts with ", ".
            if (conflictedObjects.Count == 1)
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, string.Format(GuiStrings.CONFLICT_WARNING, string.Empty, string.Empty, conflictedObjects[0]), MessageBoxButtons.OK);
            else if (conflictedObjects.Count > 1)
            {
                StringBuilder conflictedQuery = new StringBuilder();
                foreach (string conflictedObject in conflictedObjects)
                    conflictedQuery.Append(conflictedObject);
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, string.Format(GuiStrings.CONFLICT_WARNING, "s", "s:", conflictedQuery), MessageBoxButtons.OK);
            }

            // With one difference the name itself is shown. With several, only their count goes
            // into the message.
            if (differentObjects.Count == 1)
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, string.Format(GuiStrings.DIFFERENT_WARNING, string.Empty, differentObjects[0], "is"), MessageBoxButtons.OK);
            else if (differentObjects.Count > 1)
            {
                StringBuilder differentObjectsQuery = new StringBuilder();
                foreach (string differentObject in differentObjects)
                    differentObjectsQuery.Append(differentObject);
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, string.Format(GuiStrings.DIFFERENT_WARNING_MULTIPLE, differentObjects.Count), MessageBoxButtons.OK);
            }
            return false;
        }

        /// <summary>
        /// Adds a display name, schema.name or just the name when there is no schema.
        /// UniqueConflict goes to the different list and SchemaConflict to the conflicted list.
        /// Other change types add nothing.
        /// </summary>
        private void GetObjectsWithPendingResolution(ICommitPageObject cpo, ICollection<string> conflictedObjects, ICollection<string> differentObjects)
        {
            string objectName;
            if (string.IsNullOrEmpty(cpo.Schema))
                objectName = cpo.Name;
            else
                objectName = cpo.Schema + "." + cpo.Name;

            var cType = cpo.ChangeType;
            if (cType == ChangeType.UniqueConflict)
            {
                // Every entry after the first gets a leading ", ", so appending the entries in
                // order gives a comma-separated list. For example, "dbo.A" followed by "dbo.B"
                // reads "dbo.A, dbo.B".
                if (differentObjects.Count == 0)
                    differentObjects.Add(objectName);
                else
                    differentObjects.Add(", " + objectName);
            }
            else if (cType == ChangeType.SchemaConflict)
            {
                if (conflictedObjects.Count == 0)
                    conflictedObjects.Add(objectName);
                else
                    conflictedObjects.Add(", " + objectName);
            }
        }

        /// <summary>
        /// Checks if commit is possible
        /// </summary>
        /// <param name="migrationScriptCommitFunc"></param>
        private bool IsCommitPossible(CommitMigrationScripts migrationScriptCommitFunc)
        {
            // CommitPossible signals a rule violation by throwing ArgumentException, whose message
            // is shown to the user.
            try
            {
                migrationScriptCommitFunc.CommitPossible();
            }
            catch (ArgumentException ex)
            {
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
                return false;
            }
            catch (Exception)
            {
                // Any other failure is logged and rethrown. The apply handler's catch then logs it
                // and stops the action.
                LogHelper.LogWarning("Failed to check if obj that has proper mig script is checked in AC");
                throw;
            }
            return true;
        }

        /// <summary>
        /// The event argument is the mapping, cast to the concrete DatabaseMappingInfo. Checked
        /// rows that have local changes are reverted in the database and the page is reloaded.
        /// </summary>
        private void ActionCenterUndoButtonClicked(object sender, object e)
        {
            try
            {
                var dmi = (DatabaseMappingInfo)e;
                bool check = false;
                var changesForSc = new List<ICommitPageObject>();
                var differenceCounter = 0;

                dmi.CommitPageDatasource = m_actionCenter.GetCommitPageDatasource();
                // differenceCounter counts every checked row, including the ones skipped below. It
                // only decides the plural in the message when nothing can be undone.
                foreach (var cpo in dmi.CommitPageDatasource)
                {
                    if (!cpo.CheckedForProcessing) continue;

                    if (cpo.CheckedForProcessing)
                        differenceCounter++;

                    // Rows that exist only in the repository and both conflict kinds are skipped.
                    // Database-only rows are not reverted either. Every other change type is
                    // collected for undo.
                    switch (cpo.ChangeType)
                    {
                        case ChangeType.OnlyInSourceControl:
                        case ChangeType.UniqueConflict:
                        case ChangeType.CommitedAndOtherChanges:
                            continue;
                        case ChangeType.OnlyInDatabase:
                            check = true;
                            break;
                        default:
                            changesForSc.Add(cpo);
                            break;
                    }
                }

                // With at least one collectable row, the database changes are reverted and the
                // page reloads. Otherwise a message is shown.
                if (changesForSc.Count > 0)
                {
                    m_actionCenter.DisableButtonsAndComment();
                    SourceControlOperation.UndoChangesToDatabase(ServiceCache.MainShellWindow, changesForSc, dmi);
                    PrepareAndShowCommitPage(dmi);
                }
                else
                {
                    // The plural suffix depends on how many rows were checked. For example, three
                    // checked OnlyInDatabase rows give an "s" with no undo.
                    string s = "";
                    if (differenceCounter > 1)
                        s = "s";
                    MetroMessageSC.Message(ServiceCache.MainShellWindow, string.Format(GuiStrings.NO_CHANGES_FOR_UNDO, s),
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in SsmsCT::m_actionCenter_CommitButtonClicked {0}", exception);
            }
        }

        /// <summary>
        /// Performs few steps to adjust action center size if custom size is set
        /// </summary>
        private void ActionCenterActionCenterSizeChange()
        {
            // Only a docked window is changed: it is set to float, and both the window and the
            // control get 650 by 400. A window that already floats is left alone.
            if (!m_commitPageWnd.IsFloating)
            {
                m_commitPageWnd.IsFloating = true;
                m_commitPageWnd.Width = 650;
                m_commitPageWnd.Height = 400;
                m_actionCenter.Width = 650;
                m_actionCenter.Height = 400;
            }
        }

        /// <summary>
        /// The mapping is found from the node currently selected in Object Explorer, not from the
        /// Action Center. Nothing happens when no mapping exists for that server and database.
        /// </summary>
        private void ActionCenterActiveBranchChanged(string activeBranch)
        {
            var nodeInfo = SelsaRen.SourceControl.Ssms.SsmsLibrary.SsmsManager.CurrentNodeInfo;
            SsmsNodeContext currentContext = new SsmsNodeContext(nodeInfo);

            var dmi = WrapperContainer.GetDatabaseMapping(currentContext.Server, currentContext.Database);

            if (dmi != null)
            {
                // The branch is written to both the mapping and the Git implementor before the
                // reload, so the comparison runs against the new branch.
                dmi.DatabaseSCConnectionInfo.Branch = activeBranch;
                (dmi.SourceControlSystemForDB as NativeSCControl).SCSystem.Implementor.Activebranch = activeBranch;
                m_actionCenter.ShowRefreshInfo(false, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                PrepareAndShowCommitPage(dmi);
            }
        }

        /// <summary>
        /// Always passes refreshList as true, so the control gets a fresh list from Git and the
        /// cache is replaced.
        /// </summary>
        private void ActionCenterGetGitBranches(object dmi, out string activeBranch, out List<string> branchesList)
        {
            GetGitBranches((DatabaseMappingInfo)dmi, out activeBranch, out branchesList, true);
        }

        /// <summary>
        /// Reloads for the database of the current Object Explorer node and hides the notice that
        /// asks the user to refresh.
        /// </summary>
        private void ActionCenterRefreshButtonClicked(object sender, EventArgs e)
        {
            var nodeInfo = SelsaRen.SourceControl.Ssms.SsmsLibrary.SsmsManager.CurrentNodeInfo;
            SsmsNodeContext currentContext = new SsmsNodeContext(nodeInfo);

            var dmi = WrapperContainer.GetDatabaseMapping(currentContext.Server, currentContext.Database);
            if (dmi != null)
            {
                m_actionCenter.ShowRefreshInfo(false, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                PrepareAndShowCommitPage(dmi);
            }
        }

        /// <summary>
        /// Writes the local and repository versions of the selected row to script files and gives
        /// the two paths to the diff pane. A null selection is ignored. Each change type decides
        /// which sides exist.
        /// </summary>
        private void ActionCenterGridExDifferencesSelectionChanged(CommitPageObject cpo, object dmi)
        {
            if (cpo == null)
                return;

            var changeType = cpo.ChangeType;
            var objectType = cpo.ObjectType;
            string locPath = string.Empty;
            string remPath = string.Empty;
            var localMigrationScriptFileName = "migScriptLocal.sql";
            var remoteMigrationScriptFileName = "migScriptRemote.sql";
            bool massiveStaticScript = false;
            bool isStaticDataGrid = false;

            var databaseMappingInfo = (DatabaseMappingInfo)dmi;
            // OnlyInDatabase and Pending have only a local side. OnlyInSourceControl and
            // ScriptedObject have only a repository side. Conflict and difference types have both.
            // DifferentAdministrator uses resolved conflict scripts on both sides.
            switch (changeType)
            {
                case ChangeType.OnlyInDatabase:
                case ChangeType.Pending:
                    // Static data rows are scripted as data. The helper also reports through
                    // massiveStaticScript when the script is too large for the pane.
                    if (objectType == (SelsaRen.Common.Scripting.SqlObjClass) ObjectClassType.UserTableStatic)
                        locPath = WrapperContainer.GetStaticDataScript(cpo.Schema, cpo.Name, databaseMappingInfo, out massiveStaticScript);
                    else
                        locPath = WrapperContainer.GetObjectScriptFromCommitPageObject(cpo, databaseMappingInfo);

                    // For script rows of type All, a missing or empty scripted file is replaced
                    // with the source file itself. A path under "CustomScripts\" maps into
                    // CustomScriptsPath with that prefix removed. Any other path is treated as a
                    // migration script and extracted.
                    if (cpo.ObjectType == SelsaRen.Common.Scripting.SqlObjClass.All)
                    {
                        if(locPath == null || (new FileInfo(locPath).Length == 0))
                        {
                            if (cpo.ObjectPath.StartsWith(@"CustomScripts"))
                            {
                                locPath = Path.Combine(databaseMappingInfo.CustomScriptsPath, cpo.ObjectPath.Remove(0, @"CustomScripts\".Length));
                            }
                            else
                            {
                                // For example, ObjectPath "MigrationScripts\x.json" becomes
                                // MigrationScriptsPath joined with "x.json", and its script is
                                // written to the local temp file.
                                var migScriptPath = Path.Combine(databaseMappingInfo.MigrationScriptsPath, cpo.ObjectPath.Remove(0, string.Format(@"{0}\", "MigrationScripts").Length));
                                locPath = ExtractMigScript(migScriptPath, localMigrationScriptFileName);
                            }
                        }
                    }
                    break;
                // Migration scripts stored in the repository are JSON files, so their Script text
                // is extracted into a separate file for the diff.
                case ChangeType.OnlyInSourceControl:
                case ChangeType.ScriptedObject:
                    remPath = Utility.GetLocalSCScriptForObject(cpo, databaseMappingInfo);
                    if (cpo.ObjectPath.Contains("MigrationScripts"))
                    {
                        remPath = ExtractMigScript(remPath, remoteMigrationScriptFileName);
                    }
                    break;
                case ChangeType.UniqueConflict:
                case ChangeType.DifferentFile:
                case ChangeType.CommitedAndOtherChanges:
                case ChangeType.SchemaConflict:
                    //Code added to prevent error when very large script in the static data (ex. 60k rows)
                    if (objectType == (SelsaRen.Common.Scripting.SqlObjClass) ObjectClassType.UserTableStatic)
                    {                     
                        locPath = WrapperContainer.GetStaticDataScript(cpo.Schema, cpo.Name, databaseMappingInfo, out massiveStaticScript);
                        // Finds the table row that matches the static data row's name without "
                        // [Data]". Grid mode is used only when that table itself has a difference
                        // and the data script has more than 2000 lines.
                        var table =
                          databaseMappingInfo.CommitPageDatasource.Where(tbl => tbl.Name == cpo.Name.Substring(0, cpo.Name.IndexOf(" [Data]", StringComparison.Ordinal)) &&
                              (tbl.ChangeType == ChangeType.DifferentFile || tbl.ChangeType == ChangeType.CommitedAndOtherChanges || tbl.ChangeType == ChangeType.UniqueConflict)).
                              FirstOrDefault();
                        if (table != null)
                        {
                            if (File.ReadAllLines(locPath).Count() > 2000)
                                isStaticDataGrid = true;
                        }
                    }
                    else
                    {
                        locPath = WrapperContainer.GetObjectScriptFromCommitPageObject(cpo, databaseMappingInfo);
                    }

                    // For conflict types any non-migration path is treated as a custom script.
                    // When the extracted migration script file does not exist, the local side is
                    // left empty.
                    if (cpo.ObjectType == SelsaRen.Common.Scripting.SqlObjClass.All)
                    {
                        if (locPath == null || (new FileInfo(locPath).Length == 0))
                        {
                            if (!(cpo.ObjectPath.Contains("MigrationScripts")))
                            {
                                locPath = Path.Combine(databaseMappingInfo.CustomScriptsPath, cpo.ObjectPath.Remove(0, @"CustomScripts\".Length));
                            }
                            else
                            {
                                var migScriptPath = Path.Combine(databaseMappingInfo.MigrationScriptsPath, cpo.ObjectPath.Remove(0, string.Format(@"{0}\", "MigrationScripts").Length));
                                locPath = ExtractMigScript(migScriptPath, localMigrationScriptFileName);
                                if (!File.Exists(locPath))
                                    locPath = string.Empty;
                            }
                        }
                    }
                    remPath = Utility.GetLocalSCScriptForObject(cpo, databaseMappingInfo);
                    if (cpo.ObjectPath.Contains("MigrationScripts"))
                    {
                        remPath = ExtractMigScript(remPath, remoteMigrationScriptFileName);
                    }
                    break;
                // These two scripts are written by the wrapper for the local and the repository
                // sides of an administrator conflict.
                case ChangeType.DifferentAdministrator:
                    locPath = WrapperContainer.WriteResolvedConflictScript(cpo, true);
                    remPath = WrapperContainer.WriteResolvedConflictScript(cpo, false);
                    break;
            }

            // The "{0}" placeholder takes the object name, and only the sides that have content
            // get it. When exactly one side has a file, the name goes on that side alone.
            string locHead = "{0}" + SelsaRen.SourceControlUI.ResourceHelper.Local;
            string remHead = "{0}" + SelsaRen.SourceControlUI.ResourceHelper.Repository;

            // For example, with schema "dbo", name "Orders", no local file and a non-empty
            // repository file, the repository header becomes "dbo.Orders " followed by the
            // repository label and the local header is just the local label.
            if (!File.Exists(locPath) && File.Exists(remPath) && (new FileInfo(remPath).Length != 0))
            {
                remHead = cpo.Schema != string.Empty ? string.Format(remHead, cpo.Schema + "." + cpo.Name + " ") : string.Format(remHead, cpo.Name + " ");
                locHead = string.Format(locHead, string.Empty);
            }
            else if (File.Exists(locPath) && (new FileInfo(locPath).Length != 0) && !File.Exists(remPath))
            {
                locHead = cpo.Schema != string.Empty ? string.Format(locHead, cpo.Schema + "." + cpo.Name + " ") : string.Format(locHead, cpo.Name + " ");
                remHead = string.Format(remHead, string.Empty);
            }
            else
            {
                if (cpo.Schema != string.Empty)
                {
                    var headerName = cpo.Schema + "." + cpo.Name;
                    locHead = string.Format(locHead, headerName + " ");
                    remHead = string.Format(remHead, headerName + " ");
                }
                else
                {
                    locHead = string.Format(locHead, cpo.Name + " ");
                    remHead = string.Format(remHead, cpo.Name + " ");
                }
            }

            string path = locPath;
            // Scripts reported as massive, or a repository file with more than 50000 lines, are
            // not loaded into the pane. Both sides show an empty file, and the user is offered the
            // external viewer.
            if (massiveStaticScript || (!string.IsNullOrEmpty(remPath) && File.ReadAllLines(remPath).Length > 50000))
            {
                try
                {
                    // The empty path is used for both sides so the pane clears instead of keeping
                    // the previous object's text.
                    path = SelsaRen.SourceControlUI.UI.Settings.SetEmptyPath();
                    m_actionCenter.SetHeaders(locHead, remHead);
                    m_actionCenter.SetTextToCompare(path, path, cpo.ObjectType);
                    // The selection handler is detached while the modal question and the external
                    // viewer are open, so selection events in that time do not start this method
                    // again. It is attached again afterwards.
                    m_actionCenter.GridExDifferencesSelection -= ActionCenterGridExDifferencesSelectionChanged;
                    if (DialogResult.Yes == MetroMessageSC.Question(ServiceCache.MainShellWindow, GuiStrings.SCRIPT_TOO_LARGE, MessageBoxButtons.YesNo))
                    {
                        // Starts the viewer next to this assembly with the two file paths and the
                        // two headers, each in quotes, and waits until the user closes it.
                        var p = new Process();
                        p.StartInfo = new ProcessStartInfo
                        {
                            FileName = m_path,
                            Arguments = "\"" + locPath + "\" \"" + remPath + "\" \"" + locHead + "\" \"" + remHead + "\""
                        };
                        p.StartInfo.UseShellExecute = false;
                        p.Start();
                        p.WaitForExit();
                    }
                    m_actionCenter.GridExDifferencesSelection += ActionCenterGridExDifferencesSelectionChanged;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error in CPF::ACGDC", ex);
                }
            }
            else
            {
                m_actionCenter.SetHeaders(locHead, remHead);
                m_actionCenter.SetTextToCompare(path, remPath, cpo.ObjectType, isStaticDataGrid);
            }
        }

        /// <summary>
        /// Extract migration script and writes it to a new file
        /// </summary>
        /// <param name="migScriptPath">Path to a file represinting selected MigScriptContent object </param>
        /// <param name="migScriptName">Used as new file name</param>
        /// <returns>Returns new file path</returns>
        private string ExtractMigScript(string migScriptPath, string migScriptName)
        {
            // The file holds a serialized MigrationScriptContent. Only its Script text is written
            // out.
            var migScriptContent = JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(migScriptPath));
            // The name is fixed and the file is overwritten on each call, so the local and
            // repository migration script previews each reuse one file in the temporary folder.
            var filePath = PathHelper.Combine(PathNormalizeType.LocalDelimiter, SelsaRen.SourceControlUI.UI.Settings.TemporaryFolderPath, migScriptName);
            File.WriteAllText(filePath, migScriptContent.Script);
            return filePath;
        }

        /// <summary>
        /// Fills CommitPageDataSource and action center datagrid if action center window is already initialized
        /// </summary>
        /// <param name="dmi">database mapping info</param>
        /// <param name="isGetLatest">bool determins if after loading is done getlatest functionality above chosen database should execute</param>
        /// <param name="isFirstOpening">Determins if AC should be filled with clicked objects</param>
        /// <param name="isUndoCheckout">Determines if action undo functionality should execute above selected object</param>
        /// <param name="editedObjects">a list of edited objects from other users' commits</param>
        /// <param name="compareTask">task used to fill action center</param>
        private void PrepareActionCenter(IDatabaseMappingInfo dmi, bool isGetLatest, bool isUndoCheckout, bool isFirstOpening, List<SharedObject> editedObjects, Task<IDatabaseMappingInfo> compareTask)
        {
            LogHelper.LogInformation("FillCommitPageDatasource started;");
            // Runs in the task continuation. compareTask.Result is the same mapping object as dmi,
            // so the data source filled here is the one read below.
            Utility.FillCommitPageDatasource(isFirstOpening, compareTask.Result, editedObjects);
            LogHelper.LogInformation("AC FillCommitPageDatasource started;");
            // Grid updates are posted to the control's thread with BeginInvoke and run in the
            // order posted: fill first, then the optional get-latest and undo-checkout.
            m_actionCenter.BeginInvoke(new Action(() => m_actionCenter.FillCommitPageDataSource(compareTask.Result.CommitPageDatasource, isFirstOpening)));
            if (isGetLatest)
            {
                LogHelper.LogInformation("AC GetLatestFromSc started;");
                m_actionCenter.BeginInvoke(new Action(() => m_actionCenter.GetLatestFromSc()));
            }
            if (isUndoCheckout)
            {
                LogHelper.LogInformation("AC SingleObjectActions started;");
                // Acts on the object named by the node set through ObjName.
                m_actionCenter.BeginInvoke(new Action(() => m_actionCenter.SingleObjectActions(m_objName.Name, true)));
            }

            // These two calls are made directly from the continuation, not through BeginInvoke.
            m_actionCenter.HideTheLoadingBar();
            m_actionCenter.SetWorkingOfflineLabel(dmi.RepoConnectionChecker.RepositoryConnectionAvailable, Utility.IsCurrentSCSystemDistributed(dmi));
            // An empty data source means nothing differs. The notice is posted after the fill and
            // reads the control's offline state to choose between the synced message and the
            // offline one.
            if (!dmi.CommitPageDatasource.Any())
            {
                LogHelper.LogInformation("AC ShowMessages started;");
                m_actionCenter.BeginInvoke(new Action(() =>
                    {
                        string messageText = GuiStrings.DATABASE_SYNCED_TO_SC;
                        if (m_actionCenter.WorkingOfflineOn)
                            messageText = GuiStrings.DB_SYNC_OFFLINE_GO_ONLINE;
                        m_actionCenter.ShowRefreshInfo(true, messageText);
                    }));
            }
        }
    }
}
