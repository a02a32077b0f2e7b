/*
 * Builds the installer wizard from the installer options and shows it as a modal dialog.
 * GetWizardList turns the option flags into an ordered list of steps, and GetFormTitle picks the
 * caption. A factory lambda gives each step its own control, and every control is initialized with
 * one BaseViewModel, so all steps share that model. When no steps apply, the form is never created
 * and OK is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Installer.Wizardry.Screens;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Wizardry
{
	public class InstallationWizard
	{
		public static DialogResult ShowWizard(InstallerOptions options)
		{
			CodeContract.ArgumentNotNull(options, "options wizard");
			// A single instance is captured by the factory below, so values entered in one step's
			// control are visible to the others.
			BaseViewModel model = new BaseViewModel(options);

			// Each call creates a new control for the step and initializes it against the shared
			// model. A step with no case in GetControlForWizardStep throws ArgumentException.
			Func<InstallStep, BaseWizardControl<InstallStep>> f =
				(InstallStep step) =>
				{
					BaseInstallControl c = GetControlForWizardStep(step);
					c.ControlInitialize(model);
					return c;
				};

			List<WizardStepInfo<InstallStep>> wizardList = GetWizardList(options);

			// The list is empty for silent runs, for a plain uninstall, or when no role flag
			// matches. Returning OK lets the caller proceed as if the user had confirmed.
			if (wizardList.Count == 0)
			{
				return DialogResult.OK;
			}


			// The using block disposes the form once ShowDialog returns.
			using (WizardForm<InstallStep> wizard = new WizardForm<InstallStep>(wizardList, f))
			{
				// Closing is cancelled unless the user answers Yes; No and Cancel both keep the
				// wizard open.
				wizard.ClosingWizard +=
					(object o, CancelEventArgs e) => e.Cancel =
					MetroMessage.Question(InstallerStrings.ExitComplyInstallation, MessageBoxButtons.YesNoCancel) !=
					DialogResult.Yes;

				wizard.Text = GetFormTitle(options);
				wizard.Icon = InstallerImages.SelsaRen_Comply;
				return wizard.ShowDialog();
			}
		}

		/// <summary>
		/// The order of checks decides the caption. If IsInstall and IsUpgrade are both true, the
		/// install title wins. The uninstall title is used only when neither is true.
		/// </summary>
		private static string GetFormTitle(InstallerOptions options)
		{
			if (options.IsInstall)
			{
				return InstallerStrings.FormTitle_Install;
			}
			if (options.IsUpgrade)
			{
				return InstallerStrings.FormTitle_Upgrade;
			}
			// HasFlag also matches combined install types that include the Uninstall bit.
			if (options.InstallType.HasFlag(InstallType.Uninstall))
			{
				return InstallerStrings.FormTitle_Uninstall;
			}
			return InstallerStrings.SelsaRenInstallWizard;
		}

		private static BaseInstallControl GetControlForWizardStep(InstallStep step)
		{
			switch(step)
			{
				case InstallStep.Login:
					return new LoginControl();
				case InstallStep.Credentials:
					return new CredentialControl();
				case InstallStep.Web:
					return new WebCredentialControl();
				case InstallStep.ServerList:
					return new ServerListControl();
				case InstallStep.PickTempFolder:
					return new DataFolderControl();
				case InstallStep.CaAddress:
					return new CaAddressControl();
				case InstallStep.UpgradePrerequisites:
					return new UpgradePrerequisites();
				default:
					throw new ArgumentException("step is unknown");
			}
		}

		private static List<WizardStepInfo<InstallStep>> GetWizardList(InstallerOptions options)
		{
			List<WizardStepInfo<InstallStep>> retVal = new List<WizardStepInfo<InstallStep>>();

			// Unlike the HasFlag check in GetFormTitle, this is exact equality, so a combined type
			// that includes Uninstall goes on to the checks below.
			if (options.IsSilent || options.InstallType == InstallType.Uninstall)
			{
				return retVal;
			}

			// Upgrade steps are added only when an earlier installation is detected. If neither
			// that condition nor IsInstall holds, the list stays empty.
			if (options.IsUpgrade && InstallationInfo.IsPre2015Installed())
			{
				if(options.IsCentral || options.IsAuditing)
				{
					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.Credentials, HeaderText = InstallerStrings.ProvideCredentialsForComplyService
						});
				}

				if (options.IsWebConsole)
				{
					// For example, an upgrade with central and web console selected yields
					// Credentials, then Web, with no Login step.
					if (!options.IsCentral)
					{
						retVal.Add(new WizardStepInfo<InstallStep>()
							{
								Enumeration = InstallStep.Login, HeaderText = InstallerStrings.ProvideSQLCredentialsCentral
							});	
					}

					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.Web, HeaderText = InstallerStrings.ChooseCredentialsForWebReports
						});
				}
			}

			if (options.IsInstall)
			{
				if (options.IsCentral)
				{
					// Only this step sets NextStep; every other step keeps the default value.
					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.ServerList,
							HeaderText = InstallerStrings.CentralInstanceInstallation,
							NextStep = InstallStep.Credentials
						});
					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.Login, HeaderText = InstallerStrings.ProvideSQLAdministratorCredentials
						});

					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.Credentials, HeaderText = InstallerStrings.ProvideCredentialsForComplyService
						});


					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.PickTempFolder, HeaderText = InstallerStrings.PickTempFolderHeader
						});

					
				}
				if (options.IsWebConsole)
				{
					if (!options.IsCentral)
					{
						retVal.Add(new WizardStepInfo<InstallStep>()
							{
								Enumeration = InstallStep.Login, HeaderText = InstallerStrings.ProvideSQLCredentialsCentral
							});	
					}

					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.Web, HeaderText = InstallerStrings.ChooseCredentialsForWebReports
						});
				}

				// The same step can appear more than once. A central, auditing install lists
				// ServerList, Login, Credentials, PickTempFolder, CaAddress, Credentials and
				// PickTempFolder.
				if(options.IsAuditing)
				{
					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.CaAddress, HeaderText = InstallerStrings.ProvideCaAddress
						});

					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.Credentials, HeaderText = InstallerStrings.ProvideCredentialsForComplyService
						});

					retVal.Add(new WizardStepInfo<InstallStep>()
						{
							Enumeration = InstallStep.PickTempFolder, HeaderText = InstallerStrings.PickTempFolderHeader
						});
				}
			}

			// Only the final step shows Finish. CloseAfterThisStep is already true from the
			// WizardStepInfo constructor.
			WizardStepInfo<InstallStep> lastStep = retVal.LastOrDefault();
			if (lastStep != null)
			{
				lastStep.ShowFinish = true;
				lastStep.CloseAfterThisStep = true;
			}

			// The help topic is built from the enum name, so the Login step gets
			// "Installation.Login".
			retVal.ForEach(p => p.HelpTopicLink = $"Installation.{p.Enumeration}");
			return retVal;
		}
	}
}
