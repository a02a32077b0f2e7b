/*
 * Implements IUIDialogProviders by passing about, update-check, activation and evaluation requests
 * to the IUIActivationDialogs given at construction, and options and don't-show-again requests to
 * the SourceControlManager singleton.
 */
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool.Options;
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI;

namespace SelsaRen.SourceControlUI
{
    public class UIDialogProviders : IUIDialogProviders
    {
        public UIDialogProviders(IUIActivationDialogs dialog)
        {
            UIActivationDialogs = dialog;
        }

        public void ShowAbout(IWin32Window owner)
        {
            UIActivationDialogs.ShowAbout(owner);
        }

        public void ShowCheckForUpdates(IWin32Window owner)
        {
            // OptionsDialogForm.Instance is cast to IUpdaterOptions; if that object does not
            // implement the interface the cast throws InvalidCastException, while null passes
            // through.
            UIActivationDialogs.ShowCheckForUpdates(owner, (IUpdaterOptions)OptionsDialogForm.Instance);
        }

        public IUIActivationDialogs UIActivationDialogs { get; }

        public DialogResult ShowActivationForm()
        {
            return UIActivationDialogs.ShowActivationForm();
        }

        public DialogResult ShowEvaluationForm()
        {
            return UIActivationDialogs.ShowEvaluationForm();
        }

        public void ShowOptions(Func<string, string> shortcuts)
        {
            // Passes this object as the dialog providers the options form is built with.
            SourceControlManager.Instance.ShowOptionsDialog(shortcuts, this);
        }

        public DialogResult DontShowAgain(IWin32Window owner, string message, bool askAgain, bool questionFormat)
        {
            return SourceControlManager.Instance.DontShowAgainDialog(owner, message, askAgain, questionFormat);
        }

        /// <summary>
        /// Reads the manager's shared field, so it reflects the latest DontShowAgain call made
        /// through any provider instance.
        /// </summary>
        public bool ShowAgain => SourceControlManager.Instance.ShowAgain;
    }
}
