// Missing from the first commit: the about, activation, evaluation and update dialogs the command target opens through its dialog providers, written from its callers over 060's activation screens and updater with 001's source-control activation manager (the licence state decides: the evaluation notice lets a command run only while the manager says the product may run).
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.Activation;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.SourceControl.SC;
using SelsaRen.Updater;

namespace SelsaRen.SourceControl.Ssms
{
    internal class ActivationDialogs : IUIActivationDialogs
    {
        private static ActivationManager Manager => SourceControl2014ActivationManager.Instance;

        public void ShowAbout(IWin32Window win)
        {
            ActivationUI.ShowAbout(win, Manager);
        }

        public void ShowCheckForUpdates(IWin32Window parentForm, IUpdaterOptions updaterOptions)
        {
            ProductUpdater.CheckForUpdates(parentForm, updaterOptions, Manager);
        }

        public DialogResult ShowActivationForm()
        {
            return ActivationUI.ShowActivation(ServiceCache.MainShellWindow, Manager) ? DialogResult.OK : DialogResult.Cancel;
        }

        public DialogResult ShowEvaluationForm()
        {
            return ActivationUI.ShowTrialNotice(ServiceCache.MainShellWindow, Manager) ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
