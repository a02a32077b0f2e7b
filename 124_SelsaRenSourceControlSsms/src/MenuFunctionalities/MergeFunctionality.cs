/*
 * Drives a branch merge for the database selected in SSMS. MergeInvoke resolves the database
 * mapping and its native source control system, cancels any pending merge, and shows MergeForm
 * modally with three handlers attached. Choosing a source branch loads its versions, and executing
 * the merge calls BranchMerge: a clean result closes the form with OK, an error keeps it open, and
 * a conflict closes it with Abort and queues ShowResolveConflicts on the UI thread. The resolve
 * form is wired to handlers that show a two-pane diff for the selected conflict, cancel the merge,
 * or apply each chosen resolution and commit. MergeInvoke must run first because every later
 * handler reads m_dmi and m_nativeSCControl, and the folder and branch fields are set only when a
 * merge reports conflicts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using System.IO;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.SourceControl.SC;
using SelsaRen.Common.SourceControl.UI;
using UI = SelsaRen.SourceControlUI.UI;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    /// <summary>
    /// Merge functionalities triggered from SSMS
    /// </summary>
    internal class MergeFunctionality
    {
        /// <summary>
        /// Commit Page Functionality
        /// </summary>
        CommitPageFunctionality m_commitPageFunctionality;

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="commitPageFunctionality">Commit Page Functionality</param>
        public MergeFunctionality(CommitPageFunctionality commitPageFunctionality)
        {
            m_commitPageFunctionality = commitPageFunctionality;
        }

        /// <summary>
        /// SSMS NodeContext
        /// </summary>
        SsmsNodeContext m_context;

        /// <summary>
        /// Native SC Control 
        /// </summary>
        ISourceControlSystem m_nativeSCControl;
        /// <summary>
        /// Database mapping info for current SSMS context database
        /// </summary>
        DatabaseMappingInfo m_dmi;
        /// <summary>
        /// Path of the external merge diff viewer located next to this assembly
        /// </summary>
        readonly string m_path = PathHelper.Combine(PathNormalizeType.LocalDelimiter, new string[] { Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.MergeDiffExternalView.exe" });

        /// <summary>
        /// Source folder location
        /// </summary>
        string m_sourceFolder = string.Empty;
        /// <summary>
        /// Target folder location
        /// </summary>
        string m_targetFolder = string.Empty;
        /// <summary>
        /// Source Branch
        /// </summary>
        string m_sourceBranch = string.Empty;
        /// <summary>
        /// Target Branch
        /// </summary>
        string m_targetBranch = string.Empty;

        /// <summary>
        /// Merge Invoke
        /// </summary>
        /// <param name="context">SSMS NodeContext</param>
        internal void MergeInvoke(SsmsNodeContext context)
        {
            // Every path stops the shared progress indicator before a message is shown; the
            // Started checks mean Stop is only called while it is running, so the catch blocks and
            // finally can each try it.
            try
            {
                LogHelper.LogInformation("MergeInvoke started;");
                m_context = context;

                UI.Forms.Utility.Initializer.Text = Properties.GuiStrings.INITIALIZING;
                UI.Forms.Utility.Initializer.Start();

                LogHelper.LogInformation(string.Format("MergeInvoke get DataBaseMapping {0} {1};", context.Server, context.Database));
                // The mapping is looked up by server and database name; it supplies the source
                // control system here and, later, the repository connection state and the data for
                // the conflict page.
                m_dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                // The as cast yields null when the mapped system is not a NativeSCControl; the
                // CancelMerge call below then throws, and the general catch logs it and shows the
                // warning.
                m_nativeSCControl = m_dmi.SourceControlSystemForDB as NativeSCControl;
                #region Cancel old Merge

                LogHelper.LogInformation("MergeInvoke clear(CancelMerge);");
                // Clears any merge left pending by an earlier run before the branches are read;
                // ConflictResolve_CancelMerge makes the same call through CloseResolveConflicts.
                m_nativeSCControl.CancelMerge();

                #endregion

                #region Show GUI

                LogHelper.LogInformation("MergeInvoke get branches;");
                // The branch names are passed straight to the MergeForm constructor.
                List<string> branches = m_nativeSCControl.GetBranches;

                LogHelper.LogInformation("MergeInvoke create MergeForm;");
                using (MergeForm mergeForm = new MergeForm(branches))
                {
                    LogHelper.LogInformation("MergeInvoke MergeForm subscribing");
                    // Handlers are attached before ShowDialog because they run while the dialog is
                    // open: executing the merge, reporting a failed validation and reloading
                    // versions when the source branch changes.
                    mergeForm.OnMergeBranch += MergeBranch_onExec;
                    mergeForm.OnValidationFail += MergeForm_onValidationFail;
                    mergeForm.SourceWasChanged += MergeForm_SourceWasChanged;
                    // The indicator is stopped before the modal dialog appears; otherwise it would
                    // keep running for the whole time the form is open.
                    if (UI.Forms.Utility.Initializer.Started)
                        UI.Forms.Utility.Initializer.Stop();

                    LogHelper.LogInformation("MergeInvoke display MergeForm;");
                    // ShowDialog blocks until the form closes, either by the user or with OK or
                    // Abort set in MergeBranch_onExec; all merge work happens in the handlers in
                    // between.
                    mergeForm.ShowDialog(ServiceCache.MainShellWindow);                    
                }

                #endregion
            }
            catch (NotImplementedException)
            {
                // A NotImplementedException from any step is reported as an information message
                // rather than a warning and is not logged.
                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();
                SelsaRen.Common.SourceControl.UI.MetroMessageSC.Info(ServiceCache.MainShellWindow, GuiStrings.MERGE_BRANCH_NOT_IMPLEMENTED);
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the mapping lookup or a null source
                // control system, is logged and its message shown as a warning.
                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();
                LogHelper.LogException("Exception in MergeInvoke", ex);
                SelsaRen.Common.SourceControl.UI.MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
            }
            finally
            {
                LogHelper.LogInformation("MergeInvoke finished;");
                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();
            }
        }

        /// <summary>
        /// Current Domain Unhandled Exception
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">UnhandledExceptionEventArgs</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logs the exception object the runtime reports, under the same message text as
            // MergeInvoke.
            LogHelper.LogException("Exception in MergeInvoke", (Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Merge Form Source Was Changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void MergeForm_SourceWasChanged(object sender, EventArgs e)
        {
            LogHelper.LogInformation("MergeForm_SourceWasChanged started;");
            try
            {
                // The indicator runs while the versions of the newly chosen source branch are
                // fetched and is stopped in finally.
                UI.Forms.Utility.Initializer.Start();
                
                MergeForm mergeForm = sender as MergeForm;
                LogHelper.LogInformation("MergeForm_SourceWasChanged get versions;");
                #region Get Branch Versions

                // If this lookup throws, the error is only logged and SetVersion is skipped, so
                // the form keeps whatever versions it already had.
                List<ISCVersion> versions = m_nativeSCControl.GetBranchVersion(mergeForm.Source);
                
                #endregion // Get Branch Versions
                LogHelper.LogInformation("MergeForm_SourceWasChanged set versions;");
                mergeForm.SetVersion(versions);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflict::MergeForm_SourceWasChanged", ex);
            }
            finally
            {
                LogHelper.LogInformation("MergeForm_SourceWasChanged finished;");
                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();
            }
        }

        /// <summary>
        /// Merge Form On validation fail
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void MergeForm_onValidationFail(object sender, EventArgs e)
        {
            LogHelper.LogInformation("MergeForm_onValidationFail started;");
            // The event arguments carry the validation message, shown as information; setting
            // DialogResult to None on the next line keeps the modal merge form open so the user
            // can correct the input.
            SelsaRen.Common.SourceControl.UI.MetroMessageSC.Info((e as CreateBranchValidationEventArgs).Message);
            (sender as MergeForm).DialogResult = DialogResult.None;
            LogHelper.LogInformation("MergeForm_onValidationFail finished;");
        }

        /// <summary>
        /// Merge Branch On Execute
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void MergeBranch_onExec(object sender, EventArgs e)
        {
            LogHelper.LogInformation("MergeBranch_onExec started;");
            MergeForm mergeForm = sender as MergeForm;

            // The indicator is started before the merge call and stopped ahead of the switch, so
            // no result message appears while it runs.
            UI.Forms.Utility.Initializer.Text = GuiStrings.INITIALIZING;
            UI.Forms.Utility.Initializer.Start();
            try
            {
                #region Merge

                string sourceBranch = mergeForm.Source;
                string targetBranch = mergeForm.Target;
                // The source, target and version chosen in the form are read once, before the
                // merge call.
                ISCVersion version = mergeForm.SelectedVersion;

                // BranchMerge fills this list with the conflicting entities; it is handed to
                // ShowResolveConflicts only when the result is Conflict.
                List<string> conflicFiles = new List<string>();
                string resultMsg = string.Empty;

                SourceControlMergeResult? mergeResult = null;

                string sourceFldr = string.Empty;
                string targetFldr = string.Empty;
                LogHelper.LogInformation("MergeBranch_onExec call BranchMerge;");
                // BranchMerge also receives whether the repository connection is available, and
                // returns through out parameters the source and target folders and a message that
                // is shown when the result is Error.
                mergeResult = m_nativeSCControl.BranchMerge(sourceBranch, targetBranch, version,
                                                                 m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable,
                                                                 conflicFiles, out sourceFldr, out targetFldr,
                                                                 out resultMsg);
                LogHelper.LogInformation("MergeBranch_onExec handing result;");
                // Folders and branch names are kept in fields only on Conflict, because
                // ResolveConflicts_GridExDifferencesSelection later builds file paths and pane
                // headers from them; a result without conflicts leaves the values from an earlier
                // conflict in place.
                if (mergeResult == SourceControlMergeResult.Conflict)
                {
                    m_sourceFolder = sourceFldr;
                    m_targetFolder = targetFldr;
                    m_sourceBranch = mergeForm.Source;
                    m_targetBranch = mergeForm.Target;
                }

                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();

                #endregion

                // A null result or any value not listed below leaves the form's DialogResult as it
                // was.
                switch (mergeResult)
                {
                    // Done without conflicts
                    case SourceControlMergeResult.Successsuccessfully:
                        {
                            // OK closes the modal merge form; the success message follows.
                            mergeForm.DialogResult = DialogResult.OK;
                            SelsaRen.Common.SourceControl.UI.MetroMessageSC.Info(ResourceHelper.MergeSuccess);
                        }
                        break;

                    // Conflicts found
                    case SourceControlMergeResult.Conflict:
                        {
                            LogHelper.LogInformation("MergeBranch_onExec detected conflicts;");
                            // Abort closes the merge form without a success message; the resolve
                            // form is then shown from a task queued to the UI thread.
                            mergeForm.DialogResult = DialogResult.Abort;
                            // The resolve form is shown from a task queued to the UI thread so this
                            // handler can return and the merge form can close with Abort before
                            // conflict resolution starts.
                            Task.Factory.StartNew(() => ShowResolveConflicts(conflicFiles), CancellationToken.None,
                                                  TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                        }
                        break;

                    // Error(s) occured
                    case SourceControlMergeResult.Error:
                        {
                            // The merge message is shown, and DialogResult None keeps the form
                            // open so the user can change the selection and try again.
                            MetroMessageSC.Info(resultMsg);
                            mergeForm.DialogResult = DialogResult.None;
                        }
                        break;
                }
            }
            catch(Exception ex)
            {
                // Exceptions are only logged; no message reaches the user and the form's
                // DialogResult is left as it was.
                LogHelper.LogException("Error in ResolveConflicts::MergeBranch_onExec", ex);
            }
            finally
            {
                LogHelper.LogInformation("MergeBranch_onExec finished;");
                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();
            }
        }

        /// <summary>
        /// Show Resolve Conflicts
        /// </summary>
        /// <param name="conflicFiles">Conflict files</param>
        private void ShowResolveConflicts(List<string> conflicFiles)
        {
            LogHelper.LogInformation("ShowResolveConflicts started;");
            try
            {
                #region Prepare and Show Conflicts

                // The form is set up in a fixed order before it is shown: handlers and mapping
                // first, then loading state, merge tool options, and finally the conflict rows
                // built from the list BranchMerge filled.
                LogHelper.LogInformation("ShowResolveConflicts create ResolveConflictsForm;");
                using (ResolveConflictsForm rcf = new ResolveConflictsForm())
                {
                    LogHelper.LogInformation("ShowResolveConflicts call ResolveConflictsSubscribe;");
                    ResolveConflictsSubscribe(rcf);
                    LogHelper.LogInformation("ShowResolveConflicts call PrepareControlForLoadingData;");
                    PrepareControlForLoadingData(rcf);
                    LogHelper.LogInformation("ShowResolveConflicts call LoadResolveConflictsOptions;");
                    // The source control type is read from the mapping's connection info and
                    // passed with the form.
                    LoadResolveConflictsOptions(rcf, m_dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType);
                    LogHelper.LogInformation("ShowResolveConflicts call PrepareAndShowConflicPage;");
                    PrepareAndShowConflicPage(rcf, conflicFiles);
                    LogHelper.LogInformation("ShowResolveConflicts display ResolveConflictsForm;");
                    // Blocks until the resolve form closes; ConflictResolve_CommitMerge closes it
                    // with OK after a successful commit.
                    rcf.ShowDialog(ServiceCache.MainShellWindow);

                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures while preparing or showing the resolve form are only logged, with no
                // message to the user.
                LogHelper.LogException("Error in MergeFunctionality::ShowResolveConflicts", ex);
            }
            finally
            {
                LogHelper.LogInformation("ShowResolveConflicts finished;");
            }
        }

        /// <summary>
        /// Prepare Control For Loading Data
        /// </summary>
        /// <param name="rcf">Resolve Conflicts form</param>
        private void PrepareControlForLoadingData(ResolveConflictsForm rcf)
        {
            LogHelper.LogInformation("PrepareControlForLoadingData started;");
            // Delegates to the form before any conflict data is loaded into it.
            rcf.PrepareControlForLoadingData();
        }

        /// <summary>
        /// Prepare And Show Conflic Page
        /// </summary>
        /// <param name="rcf">Resolve Conflicts form</param>
        /// <param name="conflictFiles">Conflict files</param>
        private void PrepareAndShowConflicPage(ResolveConflictsForm rcf, List<string> conflictFiles)
        {
            LogHelper.LogInformation("PrepareAndShowConflicPage finished;");
            // Utility turns the conflict file list into ResolveConflictObject rows using the
            // mapping, and the form's conflict page is filled with them.
            List<ResolveConflictObject> datasource = Utility.FillConflictPageDatasource(m_dmi, conflictFiles);
            LogHelper.LogInformation("PrepareAndShowConflicPage call FillConflictPageDataSource;");
            rcf.FillConflictPageDataSource(datasource);
            LogHelper.LogInformation("PrepareAndShowConflicPage finished;");
        }

        /// <summary>
        /// Resolve Conflicts Subscribe
        /// </summary>
        /// <param name="rcf">Resolve Conflicts form</param>
        private void ResolveConflictsSubscribe(ResolveConflictsForm rcf)
        {
            LogHelper.LogInformation("ResolveConflictsSubscribe started;");
            try
            {
                // The indicator is started only if not already running, and finally stops it
                // either way, so it is not left running when this method returns.
                if (!UI.Forms.Utility.Initializer.Started)
                {
                    UI.Forms.Utility.Initializer.Text = Properties.GuiStrings.INITIALIZING; 
                    UI.Forms.Utility.Initializer.Start();
                }
                LogHelper.LogInformation("ResolveConflictsSubscribe subscribing;");
                // The form receives the same mapping used for this merge.
                rcf.Dmi = m_dmi;
                // Grid selection shows a diff, cancel abandons the merge, and commit applies the
                // chosen resolutions.
                rcf.GridExDifferencesSelection += ResolveConflicts_GridExDifferencesSelection;
                rcf.CancelMerge += ConflictResolve_CancelMerge;
                rcf.CommitMerge += ConflictResolve_CommitMerge;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in MergeFunctionality::ResolveConflictsSubscribe", ex);
            }
            finally
            {
                LogHelper.LogInformation("ResolveConflictsSubscribe finished;");
                if (UI.Forms.Utility.Initializer.Started)
                    UI.Forms.Utility.Initializer.Stop();
            }
        }

        /// <summary>
        /// Conflict Resolve Commit Merge
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="conflicts">List of conflicts</param>
        private void ConflictResolve_CommitMerge(object sender, List<ResolveConflictObject> conflicts)
        {
            LogHelper.LogInformation("ConflictResolve_CommitMerge started;");
            // The sender is the resolve form; it is used only to close it with OK after a
            // successful commit.
            ResolveConflictsForm form = sender as ResolveConflictsForm;

            int count = 0;

            // The indicator is restarted with the merge-in-progress text while resolutions are
            // applied, and again with the send-to-repository text for the commit.
            if (UI.Forms.Utility.Initializer.Started)
                UI.Forms.Utility.Initializer.Stop();
            UI.Forms.Utility.Initializer.Text = ResourceHelper.MergeInProgress;
            UI.Forms.Utility.Initializer.Start();

            // Each conflict's chosen status maps to a resolve action: TakeSource and KeepTarget
            // pass straight through, and Merged becomes Alternative with the edited script written
            // to a temporary file whose path is passed along. Any other status falls back to
            // TakeSource with an empty file name.
            foreach (ResolveConflictObject conflict in conflicts)
            {
                string tempScriptFileName = string.Empty;
                ResolveMergeConflictActionType action = ResolveMergeConflictActionType.TakeSource;
                switch (conflict.Status)
                {
                    case DedicatedModelConflictActionType.TakeSource:
                        {
                            action = ResolveMergeConflictActionType.TakeSource;
                        }
                        break;

                    case DedicatedModelConflictActionType.KeepTarget:
                        {
                            action = ResolveMergeConflictActionType.KeepTarget;
                        }
                        break;

                    case DedicatedModelConflictActionType.Merged:
                        {
                            action = ResolveMergeConflictActionType.Alternative;
                            LogHelper.LogInformation("ConflictResolve_CommitMerge call WriteResolvedConflictScript;");
                            tempScriptFileName = WrapperContainer.WriteResolvedConflictScript(conflict, true);
                        }
                        break;
                }
                LogHelper.LogInformation("ConflictResolve_CommitMerge call ResolveMergeConflict;");
                // Resolutions are applied one at a time in list order, all before the commit
                // below.
                m_nativeSCControl.ResolveMergeConflict(conflict.Entity, action, tempScriptFileName);
                count++;
            }

            if (UI.Forms.Utility.Initializer.Started)
                UI.Forms.Utility.Initializer.Stop();
            UI.Forms.Utility.Initializer.Text = ResourceHelper.MergeSendToRepository;
            UI.Forms.Utility.Initializer.Start();

            LogHelper.LogInformation("ConflictResolve_CommitMerge call CommitBranchMerge;");
            // The commit runs after every conflict has been passed to ResolveMergeConflict and,
            // like BranchMerge, receives the repository connection state.
            SourceControlMergeResult result = m_nativeSCControl.CommitBranchMerge(m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable);
            
            if (UI.Forms.Utility.Initializer.Started)
                UI.Forms.Utility.Initializer.Stop();

            // Only a successful commit closes the resolve form; any other result shows the
            // not-all-resolved message and leaves the form open so the user can keep resolving.
            if (result == SourceControlMergeResult.Successsuccessfully)
            {
                SelsaRen.Common.SourceControl.UI.MetroMessageSC.Info(ResourceHelper.MergeSuccess);
                form.DialogResult = DialogResult.OK;
            }
            else
            {
                SelsaRen.Common.SourceControl.UI.MetroMessageSC.Info(ServiceCache.MainShellWindow, ResourceHelper.MergeNotAllResolved);
            }
            LogHelper.LogInformation("ConflictResolve_CommitMerge finished;");

        }

        /// <summary>
        /// Conflict Resolve Cancel Merge
        /// </summary>
        private void ConflictResolve_CancelMerge()
        {
            // Cancelling resolution abandons the whole merge through CloseResolveConflicts.
            LogHelper.LogInformation("ConflictResolve_CancelMerge started;");
            CloseResolveConflicts();
            LogHelper.LogInformation("ConflictResolve_CancelMerge finished;");
        }

        /// <summary>
        /// Close Resolve Conflicts
        /// </summary>
        private void CloseResolveConflicts()
        {
            LogHelper.LogInformation("CloseResolveConflicts started;");
            // Same call as at the start of MergeInvoke.
            m_nativeSCControl.CancelMerge();
            LogHelper.LogInformation("CloseResolveConflicts finished;");
        }

        /// <summary>
        /// Resolve Conflicts GridEx Selection
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="rco">ResolveConflictObject</param>
        /// <param name="dmi">DatabaseMappingInfo</param>
        private void ResolveConflicts_GridExDifferencesSelection(object sender, ResolveConflictObject rco, object dmi)
        {
            LogHelper.LogInformation("ResolveConflicts_GridExDifferencesSelection started;");
            ResolveConflictsForm resCon = sender as ResolveConflictsForm;
            // Nothing is shown when the grid reports no selected conflict.
            if (rco == null)
                return;

            string entity = rco.Entity;
            // One leading backslash is removed because Path.Combine returns its second argument
            // alone when that argument is rooted; combining a folder with "\dbo.Orders.sql" would
            // give just "\dbo.Orders.sql" instead of a path inside the folder.
            if (entity.StartsWith("\\"))
                entity = entity.Remove(0, 1);

            // The left file comes from m_sourceFolder and the right file from m_targetFolder, both
            // set by the last BranchMerge that reported conflicts.
            string destination = Path.Combine(m_sourceFolder, entity);
            string source = Path.Combine(m_targetFolder, entity);
            bool started = false;
            bool isNew = false;

            
            DatabaseMappingInfo databaseMapping = (DatabaseMappingInfo)dmi;

            // Pane headers combine schema, name and branch; schema dbo, name Orders and branch dev
            // give dbo.Orders(dev).
            string comparisonHeaderLeft = string.Format("{0}.{1}({2})", rco.Schema, rco.Name, m_sourceBranch);
            string comparisonHeaderRight = string.Format("{0}.{1}({2})", rco.Schema, rco.Name, m_targetBranch);
                // if conflict set as new, first write new script into temp file and use that for compare
            if (rco.Status == DedicatedModelConflictActionType.Merged)
                    source = WrapperContainer.WriteResolvedConflictScript(rco, true);

            // Because && binds tighter than ||, the large-file path is taken when the right-hand
            // path is not empty and that file has more than 50000 lines; a 60000-line script leads
            // to the external viewer prompt, while a 400-line script goes to the in-form
            // comparison. The whole file is read to count its lines.
            if (started || !string.IsNullOrEmpty(source) && File.ReadAllLines(source).Length > 50000)
            {
                try
                {
                    resCon.SetHeaders(comparisonHeaderLeft, comparisonHeaderRight);
                    // In this path the form compares the left file with itself, so the large
                    // right-hand file is not loaded into the form.
                    resCon.SetTextToCompare(destination, destination, rco.ObjectType, false);
                    // The external viewer starts only if the user answers Yes; answering No leaves
                    // just the form's view of the left file.
                    if (DialogResult.Yes == MetroMessageSC.Question(ServiceCache.MainShellWindow, Ssms.Properties.GuiStrings.SCRIPT_TOO_LARGE, MessageBoxButtons.YesNo))
                    {
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        // Arguments are four quoted strings in order: left file, right file, left
                        // header, right header.
                        p.StartInfo = new System.Diagnostics.ProcessStartInfo()
                        {
                            FileName = m_path,
                            Arguments = "\"" + destination + "\" \"" + source + "\" \"" + comparisonHeaderLeft + "\" \"" + comparisonHeaderRight + "\""
                        };
                        p.StartInfo.UseShellExecute = false;
                        p.Start();

                        // WaitForExit blocks this UI-thread handler until the viewer process ends.
                        p.WaitForExit();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error in CPF::ACGDC", ex);
                }
                // The large-file path returns here, so the finished log line below is written only
                // after the in-form comparison.
                return;
            }
            else
            {
                LogHelper.LogInformation("ResolveConflicts_GridExDifferencesSelection call SetHeaders;");
                // Normal case: both files are loaded into the form's comparison view with the
                // headers built above.
                resCon.SetHeaders(comparisonHeaderLeft, comparisonHeaderRight);
                LogHelper.LogInformation("ResolveConflicts_GridExDifferencesSelection call SetTextToCompare;");
                resCon.SetTextToCompare(destination, source, rco.ObjectType, isNew);
            }
            LogHelper.LogInformation("ResolveConflicts_GridExDifferencesSelection finished;");
        }

        /// <summary>
        /// Load Resolve Conflicts Options
        /// </summary>
        /// <param name="rcf">Resolve Conflicts form</param>
        /// <param name="scType">SC Type</param>
        private void LoadResolveConflictsOptions(ResolveConflictsForm rcf, string scType)
        {
            LogHelper.LogInformation("LoadResolveConflictsOptions started;");
            // The form's diff display settings are copied from the public source control options
            // each time a resolve form is prepared.
            rcf.ShowDiffsOnly = ApplicationOptions.Instance.Public.SourceControlPublic.ShowDifferentRows;
            rcf.DefaultTool = ApplicationOptions.Instance.Public.SourceControlPublic.DefaultMergingTool;
            rcf.ShowDiffAs = ApplicationOptions.Instance.Public.SourceControlPublic.ShowDifferencesAs;

            // The external merge tool paths are written to static MergeToolSettings, so any code
            // reading those settings sees these values.
            MergeToolSettings.KDiffPath = ApplicationOptions.Instance.Internal.SourceControlInternal.KDiff3ToolPath;
            MergeToolSettings.BeyCompPath = ApplicationOptions.Instance.Internal.SourceControlInternal.BeyondCompareToolPath;
            MergeToolSettings.ExamDiffPath = ApplicationOptions.Instance.Internal.SourceControlInternal.ExamDiffProToolPath;

            LogHelper.LogInformation("LoadResolveConflictsOptions finished;");
        }
    }
}
