/*
 * Builds and shows the installer wizard whose steps are chosen from the installation options.
 * GetWizardList decides which steps appear and in what order; when it yields none, the supplied
 * action runs at once and OK is returned without any form being shown. Otherwise a WizardForm is
 * created with the step list and a factory that maps each step to its control through
 * GetControlForWizardStep and initialises it with one BaseViewModel shared by all steps. Pressing
 * Finish runs the action, and closing the wizard asks the user to confirm before it is allowed.
 * The form title depends on whether the options describe an install or an uninstall.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Installation.Upgrade;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Installer.Wizardry.Screens;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Gui.Wizard;

namespace SelsaRen.Comply.Installer.Wizardry
{
    /// <summary>
    /// Installation wizard
    /// </summary>
    public class InstallationWizard
    {
        /// <summary>
        /// Shows the installation wizard.
        /// </summary>
        /// <returns>The <see cref="DialogResult"/> from the form</returns>
        public static DialogResult ShowWizard(InstallerOptions options, Action action, Icon icon)
        {
            CodeContract.ArgumentNotNull(options, "options wizard");

            // One model instance is handed to every control the factory creates, so values entered
            // on one step are available to the other steps.
            var model = new BaseViewModel(options);

            // Factory given to the form for building the control of a step; an unmapped step
            // throws from GetControlForWizardStep.
            Func<InstallStep, BaseWizardControl<InstallStep>> func = step =>
            {
                BaseInstallControl sc = GetControlForWizardStep(step);

                sc.ControlInitialize(model);
                return sc;
            };

            List<WizardStepInfo<InstallStep>> wizardSteps = GetWizardList(options);
            // Silent runs and plain uninstalls produce no steps, so the action runs directly and
            // OK is returned.
            if (wizardSteps.Count == 0)
            {
                action();
                return DialogResult.OK;
            }

            using (WizardForm<InstallStep> form = new WizardForm<InstallStep>(wizardSteps, func))
            {
                // Both handlers are attached only when an action is supplied; with none, Finish
                // runs nothing and closing is not confirmed.
                if (action != null)                    
                {
                    form.FinishPressed += (c, e) => action();
                    // Setting Cancel when the user answers No keeps the wizard open; answering Yes
                    // lets it close.
                    form.ClosingWizard += (o, e) => e.Cancel = Messages.ShowQuestion(InstallerStrings.ExitComplyInstallation) == DialogResult.No;
                }

                form.Text = GetFormTitle(options);
                form.Icon = icon;
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// Gets the form's title.
        /// </summary>
        /// <param name="options">The installation options.</param>
        /// <returns>The form's title</returns>
        private static string GetFormTitle(InstallerOptions options)
        {
            // IsInstall is checked first, so it wins over the Uninstall flag when both apply.
            if (options.IsInstall)
            {
                return InstallerStrings.FormTitle_Install;
            }

            // Tested as a flag here, while GetWizardList compares InstallType for equality, so
            // Uninstall combined with other flags still gets the uninstall title but may have
            // wizard steps.
            if (options.InstallType.HasFlag(InstallType.Uninstall))
            {
                return InstallerStrings.FormTitle_Uninstall;
            }

            return InstallerStrings.SelsaRenInstallWizard;
        }
        /// <summary>
        /// Gets the control for wizard step.
        /// </summary>
        /// <param name="step">The wizard step.</param>
        /// <returns>
        ///   <see cref="BaseInstallControl"/> in a relation to wizard step
        /// </returns>
        private static BaseInstallControl GetControlForWizardStep(InstallStep step)
        {
            switch (step)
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

                // Every InstallStep used in GetWizardList needs a case here, or building its
                // control throws ArgumentException.
                default:
                    throw new ArgumentException("step is unknown");
            }
        }

        /// <summary>
        /// Returns the collection of the wizard steps
        /// </summary>
        /// <returns></returns>
        private static List<WizardStepInfo<InstallStep>> GetWizardList(InstallerOptions options)
        {
            // Silent mode shows no screens at all, whatever else the options request.
            if (options.IsSilent)
            {
                return new List<WizardStepInfo<InstallStep>>();
            }

            List<WizardStepInfo<InstallStep>> result = new List<WizardStepInfo<InstallStep>>();

            if (options.InstallType == InstallType.Uninstall)
            {
                return result;
            }

            // Upgrades return exactly one step: the prerequisites screen, which cannot advance and
            // closes the wizard, or the service credentials screen as the finishing step.
            if (options.IsUpgrade)  // only for central & ca
            {
                if( !UpgradeToV2.AreUpgradePrerequisitesMet(options))
                {
                    result.Add(new WizardStepInfo<InstallStep>()
                    {
                        Enumeration = InstallStep.UpgradePrerequisites,
                        HeaderText = InstallerStrings.UpgradePrerequisites,
                        HeaderImage = Images.Instance[Png32.Memo_51],
                        CanGoNext= false,
                        CloseAfterThisStep= true //closing 
                    });
                }
                else
                {
                    result.Add(new WizardStepInfo<InstallStep>()
                    {
                        Enumeration = InstallStep.Credentials,
                        HeaderText = InstallerStrings.ProvideCredentialsForComplyService,
                        HeaderImage = Images.Instance[Png32.Key_65],
                        ShowFinish = true, //for upgrades the credentials are the final step
                        CloseAfterThisStep = true //closing 
                    });
                }
                // This early return skips both the last-step marking and the help link assignment
                // below, so upgrade steps get no HelpTopicLink.
                return result;   //for upgrades return only one step
            }

            // Central installs list ServerList, Login, Credentials and PickTempFolder in that
            // order; ServerList names Credentials as its NextStep.
            if (options.IsCentral)
            {
                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.ServerList,
                    HeaderText = InstallerStrings.ChooseSQLServerCentral,
                    HeaderImage = Images.Instance[Png32.WindowsServerFolder_149],
                    NextStep = InstallStep.Credentials

                });
                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.Login,
                    HeaderText = InstallerStrings.ProvideSQLAdministratorCredentials,
                    HeaderImage = Images.Instance[Png32.Administrator_144]
                });
                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.Credentials,
                    HeaderText = InstallerStrings.ProvideCredentialsForComplyService,
                    HeaderImage = Images.Instance[Png32.Key_65]
                });
                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.PickTempFolder,
                    HeaderText = InstallerStrings.PickTempFolderHeader,
                    HeaderImage = Images.Instance[Png32.Folder_90] 
                });

            }
            if (options.IsWebConsole)
            {
                // Login was already added by the central branch, so it is added here only when
                // IsCentral is false.
                if (!options.IsCentral)
                {
                    result.Add(new WizardStepInfo<InstallStep>()
                    {
                        Enumeration = InstallStep.Login,
                        HeaderText = InstallerStrings.ProvideSQLCredentialsCentral,
                        HeaderImage = Images.Instance[Png32.Administrator_144]
                    });
                }

                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.Web,
                    HeaderText = InstallerStrings.ChooseCredentialsForWebReports,
                    HeaderImage = Images.Instance[Png32.ReportIcon_40]
                });
            }
            // Auditing adds the CA address step followed by the service credentials step.
            if (options.IsAuditing)
            {
                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.CaAddress,
                    HeaderText = InstallerStrings.ProvideCaAddress,
                    HeaderImage = Images.Instance[Png32.WindowsServerFolder_149]
                    
                });
                result.Add(new WizardStepInfo<InstallStep>()
                {
                    Enumeration = InstallStep.Credentials,
                    HeaderText = InstallerStrings.ProvideCredentialsForComplyService,
                    HeaderImage = Images.Instance[Png32.Key_65]
                });

            }
            // Whichever branch added the last step, it gets Finish and closes the wizard; e.g. a
            // web console without central yields Login then Web, and Web finishes. An empty list
            // leaves nothing to mark.
            var lastStep = result.LastOrDefault();
            if (lastStep != null)
            {
                lastStep.ShowFinish = true;
                lastStep.CloseAfterThisStep = true; //closing 
            }

            // add help topic link for each step
            result.ForEach(p => p.HelpTopicLink = "Installation.{0}".FormatWith(p.Enumeration.ToString()));

            return result;
        }
    }
}
