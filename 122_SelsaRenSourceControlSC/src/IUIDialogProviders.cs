using System;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.SC
{
    /// <summary>
    /// Options and confirmation dialogs are reached through this interface, so UI code depends on
    /// it rather than on concrete forms.
    /// </summary>
    public interface IUIDialogProviders
    {
        IUIActivationDialogs UIActivationDialogs { get; }

        /// <summary>
        /// Displays the options dialog
        /// </summary>        
        /// <param name="shortcuts"></param>
		void ShowOptions(Func<string, string> shortcuts);

        /// <summary>
        /// Shows message box expanded with "do not show this again" checkbox. 
        /// </summary>
        /// <param name="owner">Parent form</param>
        /// <param name="message">message string</param>
        /// <param name="askAgain">Remembers if user was asked abount showing message again. </param>
        /// <param name="questionFormat">if true ask question format (Yes, no, cancel) other wise OK.</param>
        /// <returns>the dialog result</returns>
        DialogResult DontShowAgain(IWin32Window owner, string message, bool askAgain, bool questionFormat);

        /// <summary>
        /// When user is asked againg retur if he remembered his decision this time 
        /// </summary>
		bool ShowAgain { get; }
    }
}
