using System;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Core.Enum;

namespace SelsaRen.Common.SourceControl.UI.Interfaces
{
    /// <summary>
    /// User-facing message calls. Implementations decide how each is shown, and IAutomationCommand
    /// inherits them, so automation commands report through this interface as well.
    /// </summary>
    public interface IMessagesHandler
    {
        /// <summary>
        /// Show exception MessageBox
        /// </summary>
        /// <param name="exception">Exception</param>
        void Exception(Exception exception);

        /// <summary>
        /// Show warning MessageBox
        /// </summary>
        /// <param name="message">Message</param>
        void Warning(string message);

        /// <summary>
        /// Show message MessageBox
        /// </summary>
        /// <param name="message">Message</param>
        void Message(string message);

        /// <summary>
        /// Show message with UAC shield (if it is on)
        /// </summary>
        /// <param name="message"></param>
        void MessageUAC(string message);

        /// <summary>
        /// Show ask MessageBox
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="buttons">MessageBox buttons</param>
        /// <returns>The user response</returns>
        DialogResult Ask(string message, MessageBoxButtons buttons);

        /// <summary>
        /// Show user info
        /// </summary>
        /// <param name="message">Message</param>
        void Info(string message);
    }
}
