/*
 * Drives the create-branch dialog for a database node: it resolves the database's mapping and
 * native source-control system, fetches latest, lists existing branches, proposes an unused branch
 * name and shows a modal BranchCreateForm. The form's create event runs the branch creation on a
 * pool task while the UI thread waits for it, then shows a warning, error or success message.
 * CreateBranchInvoke sets the context, mapping and source-control fields, and they must be in
 * place before the form raises its events. A busy flag blocks re-entry, and closing the form
 * cancels a running creation so its result is dropped.
 */
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlUI.UI.Forms;
using DevExpress.XtraEditors;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utility = SelsaRen.SourceControlUI.UI.Forms.Utility;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    internal class BranchingFunctionality : IDisposable
    {
        private bool m_disposed;
        /// <summary>
        /// Busy flag, 1 while a creation runs; the task resets it to 0 with Interlocked.Exchange.
        /// </summary>
        private int m_isProgressing;
        private SsmsNodeContext m_context;
        private ISourceControlSystem m_nativeSCControl;
        private DatabaseMappingInfo m_dmi;
        /// <summary>
        /// A new source is created for each attempt; it is cancelled and disposed when the form
        /// closes.
        /// </summary>
        private CancellationTokenSource m_cancelToken;

        internal void CreateBranchInvoke(SsmsNodeContext context)
        {
            try
            {
                LogHelper.LogInformation("CreateBranchInvoke started;");

                m_context = context;

                LogHelper.LogInformation($"CreateBranchInvoke get DataBaseMapping {context.Server} {context.Database};");
                m_dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

                // The as-cast gives null when the mapping's system is not a NativeSCControl; the
                // exception that follows is caught by the general handler below, which shows its
                // message.
                m_nativeSCControl = m_dmi.SourceControlSystemForDB as NativeSCControl;
                LogHelper.LogInformation("CreateBranchInvoke GetLatestFromSourceControl");
                bool connectionAvailable = m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable;
                // Returns quietly when latest cannot be fetched; the progress indicator has not
                // started yet.
                if (!m_nativeSCControl.GetLatestFromSourceControl(connectionAvailable, ServiceCache.MainShellWindow))
                    return;
                Utility.Initializer.Text = GuiStrings.INITIALIZING;
                Utility.Initializer.Start();

                LogHelper.LogInformation("CreateBranchInvoke get source control folder;");
                var scFolder = WrapperContainer.GetSourceControlFolder(context);
                LogHelper.LogInformation("CreateBranchInvoke get branches");
                List<string> branches = m_nativeSCControl.GetBranches;

                LogHelper.LogInformation("CreateBranchInvoke create \'BranchCreateForm\'");
                // The form is disposed once ShowDialog returns, so all branch work happens in its
                // event handlers while the dialog is open.
                using (BranchCreateForm frm = new BranchCreateForm(branches, scFolder))
                {
                    LogHelper.LogInformation("CreateBranchInvoke subscribing form\'s event;");
                    frm.onCreateBranch += CreateBranchOnExec;
                    frm.onValidationFail += BranchForm_onValidationFail;

                    frm.Source = m_nativeSCControl.GetRootRepoPath;
                    // Prefills the target with a name that does not clash with any existing
                    // branch.
                    frm.Target = GenerateBranchName(m_nativeSCControl.GetRootRepoPath, branches);
                    frm.FormClosing += BranchFormFormClosing;

                    LogHelper.LogInformation("CreateBranchInvoke show dialog;");
                    frm.ShowDialog(ServiceCache.MainShellWindow);
                }
            }
            catch (NotImplementedException)
            {
                if (Utility.Initializer.Started)
                {
                    Utility.Initializer.Stop();
                }
                MetroMessageSC.Info(ServiceCache.MainShellWindow, GuiStrings.CREATE_BRANCH_NOT_IMPLEMENTED);
            }
            catch (Exception exc)
            {
                if (Utility.Initializer.Started)
                {
                    Utility.Initializer.Stop();
                }
                LogHelper.LogException("Exception in CreateBranchInvoke", exc);
                // Adds a line break after "with message" so the nested error text starts on its
                // own line.
                string errorMessage = exc.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, errorMessage, MessageBoxButtons.OK);
            }
            finally
            {
                LogHelper.LogInformation("CreateBranchInvoke finished;");
                if (Utility.Initializer.Started)
                {
                    Utility.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Cancels a pending creation; after CreateBranch returns, the task sees the token and
        /// leaves its messages empty.
        /// </summary>
        private void BranchFormFormClosing(object sender, FormClosingEventArgs e)
        {
            LogHelper.LogInformation("CreateBranch BranchForm_FormClosing started;");
            if (m_cancelToken != null)
            {
                m_cancelToken.Cancel();
                m_cancelToken.Dispose();
            }
            LogHelper.LogInformation("CreateBranch BranchForm_FormClosing finished;");
        }

        /// <summary>
        /// A root ending in "$" or "/" is returned as is; otherwise "-branch" is added, then a
        /// number, until no existing branch matches without regard to case. Example: root "db" with
        /// branches "db-branch" and "DB-branch1" gives "db-branch2".
        /// </summary>
        private string GenerateBranchName(string baseName, List<string> branches)
        {
            LogHelper.LogInformation("CreateBranch GenerateBranchName started;");
            // A null or empty root gives an empty target.
            if (string.IsNullOrEmpty(baseName)) return string.Empty;
            if (baseName.EndsWith("$") || baseName.EndsWith("/")) return baseName;
            string newBranchName = string.Format("{0}-branch", baseName);
            bool branchExist = IsBranchExist(newBranchName, branches);
            int i = 1;
            while (branchExist)
            {
                newBranchName = string.Format("{0}-branch{1}", baseName, i);
                branchExist = IsBranchExist(newBranchName, branches);
                i++;
            }
            return newBranchName;
        }

        private bool IsBranchExist(string branchName, List<string> branches)
        {
            LogHelper.LogInformation("CreateBranch IsBranchExist started;");
            // Ordinal and case-insensitive, so names that differ only in case count as taken.
            return branches.Any(s => s.Equals(branchName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Shows the validation message; for an XtraForm sender it sets DialogResult back to None
        /// so the modal dialog stays open for correction.
        /// </summary>
        private void BranchForm_onValidationFail(object sender, EventArgs e)
        {
            LogHelper.LogInformation("CreateBranch BranchForm_onValidationFail started;");

            MetroMessageSC.Info((e as CreateBranchValidationEventArgs).Message);

            if (sender is XtraForm)
            {
                (sender as XtraForm).DialogResult = DialogResult.None;
            }
        }

        private void CreateBranchOnExec(object sender, EventArgs e)
        {
            LogHelper.LogInformation("CreateBranch CreateBranch_onExec started;");
            // Ignores a second click while a creation is still running.
            if (m_isProgressing == 1)
                return;
            m_isProgressing = 1;
            Utility.Initializer.Text = ResourceHelper.Branching;
            Utility.Initializer.Start();

            // Releases the source from the previous attempt before this attempt creates its own.
            m_cancelToken?.Dispose();
            m_cancelToken = new CancellationTokenSource();
            var ct = m_cancelToken.Token;

            try
            {
                var branchFrm = sender as BranchCreateForm;
                var target = branchFrm.Target;
                var selectedVersion = branchFrm.SelectedVersion;
                // Target is the path passed to CreateBranch; the textbox text is used only in the
                // success message.
                var targetText = branchFrm.tbTarget.Text;
                var createBranchTask = new Task<MessagesWrapper>
                (
                    () =>
                    {
                        var messages = new MessagesWrapper();
                        try
                        {
                            // Runs on a pool thread, using the form's values read beforehand on
                            // the UI thread.
                            var response = m_nativeSCControl.CreateBranch(
                                target,
                                selectedVersion, 
                                m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable);
                            // Cleared before the cancellation check, so a cancelled attempt still
                            // frees the busy flag.
                            Interlocked.Exchange(ref m_isProgressing, 0);
                            if (ct.IsCancellationRequested)
                            {
                                return messages;
                            }

                            if (response.IsWarning)
                            {
                                messages.Warning = response.WarningMessage;
                            }
                            else
                            {
                                // Cleared so that the FormClosing handler, which the Close below
                                // triggers, does not cancel a creation that has already finished.
                                m_cancelToken = null;
                                var createdMsg = string.Format(ResourceHelper.BranchCreated, targetText);
                                // Posted with BeginInvoke because the UI thread is blocked in
                                // Task.WaitAll; the form closes only after this handler returns.
                                branchFrm.BeginInvoke(new Action(branchFrm.Close));
                                messages.Info = createdMsg;
                                return messages;
                            }
                        }
                        catch (Exception exc)
                        {
                            // This specific error text is shown as info instead of as a warning.
                            if (exc.Message.Contains("Branch name  is not allowed"))
                            {
                                messages.Info = exc.Message;
                            }
                            else
                            {
                                messages.Exception = exc.Message;
                            }
                            Interlocked.Exchange(ref m_isProgressing, 0);
                        }
                        return messages;
                    },
                    ct
                );

                createBranchTask.Start();
                // Blocks the UI thread until the task completes, so Result below is ready.
                Task.WaitAll(createBranchTask);
                if (Utility.Initializer.Started)
                {
                    Utility.Initializer.Stop();
                }

                // Order of precedence: warning, then error text, else the info message (success or
                // the branch-name message).
                if (!string.IsNullOrEmpty(createBranchTask.Result.Warning))
                {
                    MetroMessageSC.Warning(createBranchTask.Result.Warning, MessageBoxButtons.OK);
                }
                else if (!string.IsNullOrEmpty(createBranchTask.Result.Exception))
                {
                    MetroMessageSC.Warning(createBranchTask.Result.Exception, MessageBoxButtons.OK);
                }
                else
                {
                    MetroMessageSC.Info(createBranchTask.Result.Info);
                }
            }
            catch (Exception exc)
            {
                if (Utility.Initializer.Started)
                {
                    Utility.Initializer.Stop();
                }
                LogHelper.LogException("Error in BranchFunctionality::CreateBranch_onExec {0}", exc);
                Interlocked.Exchange(ref m_isProgressing, 0);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases only the managed cancellation source, and only when called through Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    m_cancelToken?.Dispose();
                }
            }
            m_disposed = true;
        }

        /// <summary>
        /// Carries the task's outcome back to the UI thread; each run sets at most one of the
        /// three.
        /// </summary>
        private class MessagesWrapper
        {
            public string Warning { get; set; }
            public string Info { get; set; }
            public string Exception { get; set; }
        }
    }
}
