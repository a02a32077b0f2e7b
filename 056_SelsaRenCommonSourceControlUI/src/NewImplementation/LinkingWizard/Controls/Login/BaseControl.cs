using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Core.Enum;
using SelsaRen.Common.SourceControl.UI.Interfaces;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login
{
    /// <summary>
    /// Class that represents base control for authentication controls
    /// </summary>
    public partial class BaseControl : XtraUserControl, IInformer
    {
        public string Message = string.Empty;

        /// <summary>
        /// Returns boolean value that indicates should exception be thrown on message from method
        /// </summary>
        protected internal bool ThrowExceptionOnMessage { get; set; }
        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseControl()
        {
            InitializeComponent();

            // Off by default, so messages appear as dialogs unless a caller opts in.
            ThrowExceptionOnMessage = false;
        }
        #region IInformer implementation
        /// <summary>
        /// Asks user question, returns <see cref="DialogResult"/>
        /// </summary>
        /// <param name="message">Question that will be displayed to user</param>
        /// <returns><see cref="DialogResult"/></returns>
        public DialogResult Confirm(string message)
        {
            // Confirm ignores ThrowExceptionOnMessage and always shows a dialog, because it has to
            // return the user's answer.
            return MetroMessage.Question(this, message, MessageBoxButtons.YesNo);
        }
        /// <summary>
        /// Shows <see cref="Exception"/> message to user or throws <see cref="OperationMessageException"/>
        /// </summary>
        /// <param name="ex"><see cref="Exception"/></param>
        public void ShowException(Exception ex)
        {
            // Exactly one thing happens per call. With the flag set nothing is shown, and the
            // caller must catch OperationMessageException to see the message.
            if (ThrowExceptionOnMessage)
            {
                // The original exception is wrapped rather than rethrown, so callers catch one
                // exception type for every message kind.
                throw new OperationMessageException(ex);
            }
            else
            {
                MetroMessage.Exception(this, ex);
            }
        }
        /// <summary>
        /// Shows <paramref name="message"/> to user with information icon or throws <see cref="OperationMessageException"/>
        /// </summary>
        /// <param name="message">String that will be displayed to user or <see cref="OperationMessageException"/></param>
        public void ShowInfo(string message)
        {
            if (ThrowExceptionOnMessage)
            {
                throw new OperationMessageException(message, MessageType.Info);
            }
            else
            {
                MetroMessage.Info(this, message);
            }
        }
        /// <summary>
        /// Shows <paramref name="message"/> to user with message icon or throws <see cref="OperationMessageException"/>
        /// </summary>
        /// <param name="message">String that will be displayed to user or <see cref="OperationMessageException"/></param>
        public void ShowMessage(string message)
        {
            if (ThrowExceptionOnMessage)
            {
                throw new OperationMessageException(message, MessageType.Message);
            }
            else
            {
                // This shows the same Info dialog as ShowInfo. Only the MessageType of the thrown
                // exception differs.
                MetroMessage.Info(this, message);
            }
        }
        /// <summary>
        /// Shows <paramref name="message"/> to user with warning icon or throws <see cref="OperationMessageException"/>
        /// </summary>
        /// <param name="message">String that will be displayed to user or <see cref="OperationMessageException"/></param>
        public void ShowWarning(string message)
        {
            if (ThrowExceptionOnMessage)
            {
                throw new OperationMessageException(message, MessageType.Warning);
            }
            else
            {
                MetroMessage.Warning(this, message, MessageBoxButtons.OK);
            }
        }
        #endregion

        /// <summary>
        /// The base accepts any settings and leaves both ref arguments unchanged. Derived panels
        /// override this to check input and may rewrite fullPath and repository.
        /// </summary>
        public virtual bool ValidateSettings(ref string fullPath, ref string repository)
        {
            return true;
        }

        /// <summary>
        /// Stays false until a derived panel sets it.
        /// </summary>
        public bool IsRepositoryMapped { get; set; } = false;
    }
}
