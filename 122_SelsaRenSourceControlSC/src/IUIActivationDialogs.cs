using System.Windows.Forms;

using SelsaRen.Common.UI;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.SC
{
    /// <summary>
    /// The activation, about and update dialogs are reached through this interface, so UI code
    /// depends on it rather than on concrete forms.
    /// </summary>
    public interface IUIActivationDialogs
    {

        /// <summary>
        /// Show About dialog box
        /// </summary>
        /// <param name="win"></param>
        void ShowAbout(IWin32Window win);

        /// <summary>
        /// Show Check for Updates dialog
        /// </summary>
        void ShowCheckForUpdates(IWin32Window parentForm, IUpdaterOptions updaterOptions);

        /// <summary>
        /// Displays the product activation form.
        /// </summary>
        /// <returns>DialogResult.OK if the activation process completed successfully.</returns>
        DialogResult ShowActivationForm();

        /// <summary>
        /// Shows the evaluation/purchase form.
        /// </summary>
        /// <returns>Dialog.OK If product license information was entered successfully.</returns>
        DialogResult ShowEvaluationForm();   
    }
}
