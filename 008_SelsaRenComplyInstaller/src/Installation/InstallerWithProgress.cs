/*
 * Runs a ProductInstaller install or uninstall inside a modal ProgressBarForm. Start creates an
 * instance, builds the form with that instance as its IProgressInfo2 source, chooses title and
 * messages by the Uninstall flag, and shows it as a dialog. InitializeSteps turns
 * InstallerOptions.InstallType into step captions, and StartWork gives the form to the manager and
 * runs InstallUninstallComponents. Failures and a cancelled dialog both set the static HasError
 * flag, which callers read after Start returns.
 */
using SelsaRen.Comply.Installer.Installation.ClassEx;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Extensions;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using RemEx;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Comply.Installer.Installation
{
	public class InstallerWithProgress : IProgressInfo2, IDisposable
	{
		#region Public members

		/// <summary>
		/// Instantiate class InstallerWithProgress - constructor takes installation options as parameter
		/// </summary>
		/// <param name="options">Install options</param>
		public InstallerWithProgress(ProductInstaller manager, InstallerOptions options)
		{
			m_manager = manager;
			m_options = options;
		}

		/// <summary>
		/// Instantiate progress form with given title 
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="parent">Instance of the parent window. This parameter tells Windows who owns a form. This will keep the form on top of its parent form and will also destroy it if its parent is destroyed.</param>
		/// <param name="options">Install options</param>
		public static bool Start(ProductInstaller manager, IWin32Window parent, InstallerOptions options)
		{
			DialogResult result = DialogResult.None;
			using (InstallerWithProgress installWithProgress = new InstallerWithProgress(manager, options))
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
				// The form is stored on the instance before ShowDialog so StartWork and Dispose
				// can reach it.
				using (installWithProgress.m_progressForm = new ProgressBarForm(title, installWithProgress))
				{
					installWithProgress.m_progressForm.WorkingMessage = options.InstallType.HasFlag(SelsaRen.Comply.Installer.Installation.Enums.InstallType.Uninstall) ?
						InstallerStrings.UninstallComplyWorkingMessage :
						InstallerStrings.InstallComplyWorkingMessage;
					installWithProgress.m_progressForm.CancelingMessage = InstallerStrings.CancelMessage;
					installWithProgress.m_progressForm.StartPosition = FormStartPosition.CenterScreen;
					// Blocks until the dialog closes; with a null parent the form has no owner
					// window.
					result = installWithProgress.m_progressForm.ShowDialog(parent);
				}
			}
			// Only Cancel sets HasError here; Start returns true only for OK, so any other result
			// gives false without marking an error.
			if (result == DialogResult.Cancel)
			{
				LogHelper.Log("User pressed Cancel.");
				HasError = true;
			}
			return result == DialogResult.OK;
		}

		/// <summary>
		/// Cancel action
		/// The method performs garbage collection - will force GC 
		/// </summary>
		public void CancelWork()
		{
            // Only requests a generation-0 garbage collection; nothing here signals m_manager.
            GC.Collect(0);
		}

		/// <summary>
		/// Release unmanaged objects
		/// </summary>
		public void Dispose()
		{
			if (m_progressForm != null)
			{
				m_progressForm.Dispose();
			}
		}

		/// <summary>
		/// Initialize steps
		/// </summary>
		/// <returns>Returns an array of different steps</returns>
		public string[] InitializeSteps()
		{
			List<string> steps = new List<string>();

			// InstallType is a set of flags, but the first three cases test exact equality, so
			// Uninstall combined with another flag falls through to the install branch.
			InstallType installType = m_options.InstallType;
			bool createMonitorService = installType.HasFlag(InstallType.InstallAuditing);
			bool createRepositoryService = installType.HasFlag(InstallType.InstallCentral);
			bool hasWebConsole = installType.HasFlag(InstallType.InstallWebConsole);

			if (installType == InstallType.Uninstall)
			{
				steps.Add(InstallerStrings.UninstallingComplyService);
			}
			else if (installType == InstallType.Update)
			{
				steps.Add(InstallerStrings.UpdatingSelsaRenComply);
			}
			else if (installType == InstallType.UpdateRemote)
			{
				steps.Add(InstallerStrings.UpdatingSelsaRenComply);
			}
			else
			{
				// Example: InstallCentral with InstallWebConsole and IsUpgrade false gives three
				// steps, the repository database, the service and the web reports; with IsUpgrade
				// true the same flags give two upgrade steps.
				if (createRepositoryService || createMonitorService)
				{
					if (m_options.IsUpgrade)
					{
						steps.Add(InstallerStrings.UpgradingSelsaRenComplyService);
					}
					else
					{
						if (createRepositoryService)
						{
							steps.Add(InstallerStrings.InstallingCentralRepositoryDatabaseCRD);
						}
						steps.Add(InstallerStrings.InstallingSelsaRenComplyService);
					}
				}
				if (hasWebConsole)
				{
					if (m_options.IsUpgrade)
					{
						steps.Add(InstallerStrings.UpgradingSelsaRenComplyWebReports);
					}
					else
					{
						steps.Add(InstallerStrings.InstallingSelsaRenComplyWebReports);
					}
				}
			}

            // A type that matched no branch, such as one with no component flags, leaves the list
            // empty and fails here.
            if (steps.Count == 0)
            {
                LogHelper.Error("In InitializeSteps no steps were added. Probably an invalid install type or combination of install parameters.");
                throw new Exception("Unsupported install type.");
            }

			return steps.ToArray();
		}

		/// <summary>
		/// Start working with progress bar.
		/// </summary>
		public void StartWork()
		{
			try
			{
				m_manager.ProgressForm = m_progressForm;
				m_manager.InstallUninstallComponents(m_options);
			}
			catch (Exception ex)
			{
				string errorMessage = m_options.InstallType.HasFlag(InstallType.Uninstall) ?
					InstallerStrings.UninstallationFailed :
					InstallerStrings.InstallationFailed;

				// The form may already be closing or disposed when the error arrives, so the error
				// is reported only while it is still alive.
				if (m_progressForm != null && !m_progressForm.Disposing && !m_progressForm.IsDisposed)
				{
					m_progressForm.ErrorMessage = errorMessage;
					m_progressForm.ReportError(errorMessage, ex.Message);
				}
				// HasError is static and shared by all instances; nothing in this class clears it.
				HasError = true;

                // In silent mode nobody can dismiss the error, so the dialog closes with Cancel;
                // Invoke runs this on the form's own thread, and Start then logs it as a user
                // cancel.
                if (m_options.IsSilent && m_progressForm != null)
                {
                    m_progressForm.Invoke(new Action(() => {
                        m_progressForm.DialogResult = DialogResult.Cancel;
                        m_progressForm.Close();
                    }));
                }
			}
		}

		/// <summary>
		/// Has error flag
		/// </summary>
		public static bool HasError
		{
			get;
			set;
		}

        #endregion

        #region Private members

        private ProductInstaller m_manager;
		private ProgressBarForm m_progressForm;
		private InstallerOptions m_options;
		#endregion
	}

}
