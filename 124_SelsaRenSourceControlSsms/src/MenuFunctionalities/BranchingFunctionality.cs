/*
 * Drives the create-branch command for a database node. It looks up the database's source control
 * mapping and pulls the latest changes, then shows a modal branch form. The form is pre-filled
 * with the repository root as source and an unused generated name as target. The form's create
 * event runs the branch operation on a worker task while the UI thread waits, and the outcome
 * comes back in a small message holder that is shown as a warning or info box. Shared fields carry
 * the backend, the mapping and the cancellation source from the entry method to the form handlers,
 * and closing the form cancels a pending operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using DevExpress.XtraEditors;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    internal class BranchingFunctionality : IDisposable
    {
        private bool m_disposed;
        /// <summary>
        /// Reentrancy flag: 1 while a branch creation runs, 0 otherwise. The worker and the catch
        /// block reset it with Interlocked.Exchange, so repeated create clicks are ignored until
        /// the current one finishes.
        /// </summary>
        private int m_isProgressing;

        private SsmsNodeContext m_context;

        /// <summary>
        /// Set by CreateBranchInvoke and later used by the form handlers and the worker task, so
        /// the entry method must run before any handler fires.
        /// </summary>
        private ISourceControlSystem m_nativeSCControl;

        /// <summary>
        /// Mapping for the context's server and database; its connection checker is passed to both
        /// the pull call and the branch call.
        /// </summary>
        private DatabaseMappingInfo m_dmi;

        /// <summary>
        /// Filled on the worker task and read on the UI thread after the wait.
        /// </summary>
        private class MessagesWrapper
        {
            public string Warning { get; set; }
            public string Info { get; set; }
            public string Exception { get; set; }
        }

        /// <summary>
        /// Created for each create attempt. The closing handler cancels it, and the worker checks
        /// it after the backend call returns.
        /// </summary>
        private CancellationTokenSource m_cancelToken;

        /// <summary>
        /// Returns without a dialog when the pull reports false. Otherwise it shows the branch form
        /// modally and blocks until the form closes. Every path stops the progress indicator in
        /// finally.
        /// </summary>
        internal void CreateBranchInvoke(SsmsNodeContext context)
        {
            try
            {
                LogHelper.LogInformation("CreateBranchInvoke started;");
                m_context = context;

                LogHelper.LogInformation($"CreateBranchInvoke get DataBaseMapping {context.Server} {context.Database};");
                m_dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                m_nativeSCControl = (m_dmi.SourceControlSystemForDB) as NativeSCControl;
                LogHelper.LogInformation("CreateBranchInvoke GetLatestFromSourceControl");
                // A false result ends the command before any progress indicator or dialog appears;
                // finally still logs completion.
                if (
                    m_nativeSCControl
                        .GetLatestFromSourceControl(
                            m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable,
                            ServiceCache.MainShellWindow) == false)
                    return;

                Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Start();

                LogHelper.LogInformation("CreateBranchInvoke get source control folder;");
                var scItem = WrapperContainer.GetSourceControlFolder(context);

                LogHelper.LogInformation("CreateBranchInvoke get branches");
                List<string> branches = m_nativeSCControl.GetBranches;
                LogHelper.LogInformation("CreateBranchInvoke create 'BranchCreateForm'");
                using (var form = new BranchCreateForm(branches, scItem))
                {
                    LogHelper.LogInformation("CreateBranchInvoke subscribing form's event;");
                    // The form raises these events while ShowDialog blocks below, so they run on
                    // the UI thread after the fields above are set.
                    form.onCreateBranch += CreateBranchOnExec;
                    form.onValidationFail += BranchForm_onValidationFail;
                    form.Source = m_nativeSCControl.GetRootRepoPath;
                    form.Target = GenerateBranchName(m_nativeSCControl.GetRootRepoPath, branches);
                    form.FormClosing += BranchFormFormClosing;
                    LogHelper.LogInformation("CreateBranchInvoke show dialog;");
                    form.ShowDialog(ServiceCache.MainShellWindow);
                }
            }
            catch (NotImplementedException)
            {
                // A backend without branching throws NotImplementedException, which is reported as
                // info and not logged as an error.
                if (Initializer.Started)
                {
                    Initializer.Stop();
                }
                MetroMessageSC.Info(ServiceCache.MainShellWindow, GuiStrings.CREATE_BRANCH_NOT_IMPLEMENTED);
            }
            catch (Exception exc)
            {
                if (Initializer.Started)
                {
                    Initializer.Stop();
                }

                LogHelper.LogException("Exception in CreateBranchInvoke", exc);
                // Inserts a colon and a line break after "with message" so the inner text of a
                // wrapped error shows on its own line.
                string message = exc.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
            }
            finally
            {
                LogHelper.LogInformation("CreateBranchInvoke finished;");
                if (Initializer.Started)
                {
                    Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Cancels an in-flight create so the worker returns without messages. After a success the
        /// worker has nulled the field, so the close it posts skips this branch.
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
        /// Returns empty for a null or empty base, and returns the base unchanged when it ends in
        /// '$' or '/'. Otherwise it tries base-branch, then base-branch1, base-branch2 and so on.
        /// Example: with "x-branch" and "X-BRANCH1" taken, the loop rejects branch1 and returns
        /// "x-branch2".
        /// </summary>
        private string GenerateBranchName(string baseName, List<string> branches)
        {
            LogHelper.LogInformation("CreateBranch GenerateBranchName started;");
            if (string.IsNullOrEmpty(baseName))
                return string.Empty;

            if (baseName.EndsWith("$") || baseName.EndsWith("/"))
                return baseName;

            string nameTry = $"{baseName}-branch";
            bool isBranchExist = IsBranchExist(nameTry, branches);
            int i = 1;
            while (isBranchExist)
            {
                nameTry = $"{baseName}-branch{i}";
                isBranchExist = IsBranchExist(nameTry, branches);
                ++i;
            }
            return nameTry;
        }

        private bool IsBranchExist(string branchName, List<string> branches)
        {
            LogHelper.LogInformation("CreateBranch IsBranchExist started;");
            // Ordinal case-insensitive match, so names that differ only by case count as taken; an
            // empty list yields false.
            return branches.Any(s => s.Equals(branchName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Resetting DialogResult to None keeps the modal form open so the user can correct the
        /// input.
        /// </summary>
        private void BranchForm_onValidationFail(object sender, EventArgs e)
        {
            LogHelper.LogInformation("CreateBranch BranchForm_onValidationFail started;");
            MetroMessageSC.Info((e as CreateBranchValidationEventArgs).Message);
            if (sender is XtraForm form) 
                form.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Runs on the UI thread and blocks in Task.WaitAll until the worker finishes, so the
        /// progress indicator is the only feedback meanwhile.
        /// </summary>
        private void CreateBranchOnExec(object sender, EventArgs e)
        {
            LogHelper.LogInformation("CreateBranch CreateBranch_onExec started;");
            if (m_isProgressing == 1)
                return;

            m_isProgressing = 1;

            Initializer.Text = ResourceHelper.Branching;
            Initializer.Start();

            // Disposes a source left over from an earlier attempt that ended in a warning or
            // failure.
            m_cancelToken?.Dispose();
            m_cancelToken = new CancellationTokenSource();
            CancellationToken ct = m_cancelToken.Token;

            try
            {
                // Form values are read here on the UI thread so the worker never touches WinForms
                // controls.
                var branchFrm = sender as BranchCreateForm;
                var target = branchFrm.Target;
                var selectedVersion = branchFrm.SelectedVersion;
                var targetText = branchFrm.tbTarget.Text;
                Task<MessagesWrapper> createBranchTask = new Task<MessagesWrapper>(
                    () =>
                    {
                        MessagesWrapper result = new MessagesWrapper();
                        try
                        {
                            ISourceControlResponse response = m_nativeSCControl
                                .CreateBranch(target, selectedVersion,
                                m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable);

                            // Cleared as soon as the backend returns, before any result is built,
                            // so a later request is accepted.
                            Interlocked.Exchange(ref m_isProgressing, 0);
                            // The form was closed during the call; return with no message set.
                            if (ct.IsCancellationRequested)
                            {
                                return result;
                            }
                            if (response.IsWarning)
                            {
                                result.Warning = response.WarningMessage;
                            }
                            else
                            {
                                // Nulling the source makes the closing handler, which the posted
                                // Close triggers, skip cancel and dispose.
                                m_cancelToken = null;
                                var info = string.Format(ResourceHelper.BranchCreated, targetText);
                                // BeginInvoke rather than Invoke: the UI thread is blocked in
                                // WaitAll, so a synchronous call would never return. The close
                                // runs after this handler exits.
                                branchFrm.BeginInvoke(new Action(branchFrm.Close));
                                result.Info = info;
                                return result;
                            }                       
                        }
                        catch (Exception exc)
                        {
                            // This backend message is treated as a validation notice and is shown
                            // as info rather than a warning.
                            if (exc.Message.Contains("Branch name  is not allowed"))
                            {
                                result.Info = exc.Message;
                            }
                            else
                            {
                                result.Exception = exc.Message;
                            }
                            Interlocked.Exchange(ref m_isProgressing, 0);
                        }
                        return result;
                    }, ct);
                createBranchTask.Start();
                Task.WaitAll(createBranchTask);
                if (Initializer.Started)
                {
                    Initializer.Stop();
                }

                // Only one box is shown, chosen in the order Warning, then Exception, then Info.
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
            catch (Exception ex)
            {
                // Failures outside the worker are only logged; the flag is reset so the user can
                // retry.
                if (Initializer.Started)
                {
                    Initializer.Stop();
                }

                LogHelper.LogException("Error in BranchFunctionality::CreateBranch_onExec {0}", ex);
                Interlocked.Exchange(ref m_isProgressing, 0);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the cancellation source only when called from Dispose(); the flag makes
        /// repeated calls do nothing.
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
    }
}
