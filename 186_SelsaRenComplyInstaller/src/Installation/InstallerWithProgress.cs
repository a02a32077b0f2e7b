/*
 * Runs an install or uninstall behind a modal progress dialog and reports whether it finished.
 * Start builds a worker and a ProgressBarForm that receives the worker as its IProgressInfo2,
 * picks the title and messages from the Uninstall flag, and blocks on ShowDialog. InitializeSteps
 * turns the InstallerOptions into the list of step captions. StartWork hands the form to the
 * ProductInstaller and runs InstallUninstallComponents with the same options. Failures and
 * cancellation are recorded in the static HasError flag, which every instance shares and which
 * this class never resets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Installation
{
    public class InstallerWithProgress : IProgressInfo2, IDisposable
    {
        /// <summary>
        /// Static, so it outlives the worker and the dialog; it is set to true on Cancel or on an
        /// exception in StartWork, and nothing in this class sets it back to false.
        /// </summary>
        public static bool HasError { get; set; }

        public InstallerWithProgress(ProductInstaller manager, InstallerOptions options)
        {
            m_manager = manager;
            m_options = options;
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. Cancel also logs and sets HasError,
        /// and any other result just returns false.
        /// </summary>
        public static bool Start(ProductInstaller manager, IWin32Window parent, InstallerOptions options)
        {
            DialogResult dialogResult = DialogResult.None;
            using (InstallerWithProgress worker = new InstallerWithProgress(manager, options))
            {
                string title;
                if (options.InstallType.HasFlag(InstallType.Uninstall))
                {
                    title = InstallerStrings.ComplyUninstallTitle;
                }
                else
                {
                    title = InstallerStrings.ComplyInstallTitle;
                }
                // The form is stored in the worker's field inside the using header, so StartWork
                // passes this same instance to the manager and reports errors on it.
                using (worker.m_progressForm = new ProgressBarForm(title, worker))
                {
                    worker.m_progressForm.WorkingMessage = options.InstallType.HasFlag(InstallType.Uninstall)
                          ? InstallerStrings.UninstallComplyWorkingMessage
                          : InstallerStrings.InstallComplyWorkingMessage;
                    worker.m_progressForm.CancelingMessage = InstallerStrings.CancelMessage;
                    worker.m_progressForm.StartPosition = FormStartPosition.CenterScreen;
                    dialogResult = worker.m_progressForm.ShowDialog(parent);
                }
            }

            // Cancel is also the result that the silent error path in StartWork forces, so a
            // silent failure is logged here as a user cancel.
            if (dialogResult == DialogResult.Cancel)
            {
                LogHelper.Log("User pressed Cancel.");
                HasError = true;
            }

            return dialogResult == DialogResult.OK;
        }

        #region IProgressInfo Members

        /// <summary>
        /// Only requests a generation-0 garbage collection; nothing here tells the manager to stop,
        /// so the install work itself is not interrupted by this call.
        /// </summary>
        public void CancelWork()
        {
            // force the garbage collection to run
            GC.Collect(0);
        }

        /// <summary>
        /// Releases the form if one was assigned; a worker that never went through Start has a null
        /// form and does nothing here.
        /// </summary>
        public void Dispose()
        {
            if (m_progressForm != null)
            {
                m_progressForm.Dispose();
            }
        }

        /// <summary>
        /// Plain Uninstall, Update and UpdateRemote are matched by exact equality, so any of them
        /// combined with another flag falls through to the per-component branch. There, for
        /// example, InstallCentral | InstallWebConsole without IsUpgrade yields three captions in
        /// order: the CRD database, the service, then web reports; with IsUpgrade it yields two,
        /// the service upgrade and the web reports upgrade.
        /// </summary>
        public string[] InitializeSteps()
        {
            var workItems = new List<string>();

            InstallType install = m_options.InstallType;

            bool isInstallingCentral = install.HasFlag(InstallType.InstallCentral);
            bool isInstallingAuditing = install.HasFlag(InstallType.InstallAuditing);
            bool isInstallingWebConsole = install.HasFlag(InstallType.InstallWebConsole);

            if (install == InstallType.Uninstall)
            {
                workItems.Add(InstallerStrings.UninstallingComplyService);
            }
            else
                if (install == InstallType.Update)
                {
                    workItems.Add(InstallerStrings.UpdatingSelsaRenComply);
                }
                else
                    if (install == InstallType.UpdateRemote)
                    {
                        workItems.Add(InstallerStrings.UpdatingSelsaRenComply);
                    }
                    else
                    {
                        // Central and auditing share one service step, and only a fresh Central
                        // install adds the database step before it; an upgrade never lists the
                        // database step.
                        if (isInstallingCentral || isInstallingAuditing)
                        {
                            if (m_options.IsUpgrade)
                            {
                                workItems.Add(InstallerStrings.UpgradingSelsaRenComplyService);
                            }
                            else
                            {
                                if (isInstallingCentral)
                                {
                                    workItems.Add(InstallerStrings.InstallingCentralRepositoryDatabaseCRD);
                                }
                                workItems.Add(InstallerStrings.InstallingSelsaRenComplyService);
                            }
                        }
                        if (isInstallingWebConsole)
                        {
                            if (m_options.IsUpgrade)
                            {
                                workItems.Add(InstallerStrings.UpgradingSelsaRenComplyWebReports);
                            }
                            else
                            {
                                workItems.Add(InstallerStrings.InstallingSelsaRenComplyWebReports);
                            }
                        }
                    }

            // An empty list means the flags matched no branch, for example a value carrying none
            // of the component flags; this is logged and thrown instead of returning an empty step
            // list.
            if (workItems.Count == 0)
            {
                LogHelper.Error("In InitializeSteps no steps were added. Probably an invalid install type or combination of install parameters.");
                throw new Exception("Unsupported install type.");
            }
            return workItems.ToArray();
        }

        public void StartWork()
        {
            try
            {
                // The manager is given the form before the work starts so it can report progress
                // on it.
                m_manager.ProgressForm = m_progressForm;
                m_manager.InstallUninstallComponents(m_options);
            }
            catch (Exception ex)
            {
                string errorMessage = m_options.InstallType.HasFlag(InstallType.Uninstall) ? InstallerStrings.UninstallationFailed : InstallerStrings.InstallationFailed;
                // The form may already be closing, for example after the user cancelled, so the
                // error is only shown on a form that is still alive.
                if (m_progressForm != null && !m_progressForm.Disposing && !m_progressForm.IsDisposed)
                {
                    m_progressForm.ErrorMessage = errorMessage;
                    m_progressForm.ReportError(errorMessage, ex.Message);
                }
                HasError = true;

                // In silent mode nobody can dismiss the error, so the form is closed with Cancel.
                // Invoke runs the close on the thread that owns the form, and Start then returns
                // false.
                if (m_options.IsSilent && m_progressForm != null)
                {
                    m_progressForm.Invoke(new Action(() =>
                        {
                            m_progressForm.DialogResult = DialogResult.Cancel;
                            m_progressForm.Close();
                        }));
                }
            }
        }
        #endregion

        #region Fields

        private readonly ProductInstaller m_manager;
        private readonly InstallerOptions m_options;
        /// <summary>
        /// Assigned by Start rather than the constructor, so it is null until Start runs; the error
        /// path in StartWork and Dispose check for that.
        /// </summary>
        private ProgressBarForm m_progressForm;

        #endregion
    }
}
