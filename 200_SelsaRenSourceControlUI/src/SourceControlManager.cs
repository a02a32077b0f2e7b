/*
 * Creates a single SourceControlManager on first use and shows two modal dialogs through it: the
 * options dialog, given the shortcut callback and dialog providers, and a don't-show-again prompt
 * whose checkbox state is copied into ShowAgain. Each prompt overwrites ShowAgain, so readers see
 * only the latest answer.
 */
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlTool.Options;
using System;
using System.Windows.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControlUI
{
    public class SourceControlManager
    {
        private static SourceControlManager s_instance;
        internal bool ShowAgain;

        public static SourceControlManager Instance => s_instance ?? (s_instance = new SourceControlManager());

        /// <summary>
        /// The constructor is private, so Instance is the only way to get an object.
        /// </summary>
        private SourceControlManager()
        {
        }

        public void ShowOptionsDialog(Func<string, string> shortcuts, IUIDialogProviders dialogProviders)
        {
            using (var form = new OptionsDialogForm(dialogProviders))
            {
                form.ScCallback = shortcuts;
                form.ShowInTaskbar = false;
                form.ShowIcon = false;

                // Initializer is stopped, if running, before the modal options dialog opens, and
                // nothing here starts it again.
                if (Initializer.Started) Initializer.Stop();

                form.ShowDialog();
            }
        }

        internal DialogResult DontShowAgainDialog(IWin32Window owner, string adminInfo, bool askAgain, bool questionFormat)
        {
            using (DontShowAgainForm form = new DontShowAgainForm(adminInfo, askAgain, questionFormat, MessageBoxIcon.Asterisk))
            {
                var result = form.ShowDialog(owner);
                // Read after ShowDialog returns but before the using block disposes the form.
                ShowAgain = form.ShowAgain;
                return result;
            }
        }
    }
}
