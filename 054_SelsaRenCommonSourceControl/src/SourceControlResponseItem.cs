using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Item of source control response.
    /// Has status (error, warning or success) and message.
    /// </summary>
    public class SourceControlResponseItem : ISourceControlResponseItem
    {
        private readonly int m_status;
        private readonly int m_errorCode;
        private readonly string m_message;
        private readonly string m_displayMessage;

        /// <summary>
        /// Creates new instance of source control response.
        /// </summary>
        /// <param name="status">Status of response.</param>
        /// <param name="message">Message text.</param>
        public SourceControlResponseItem(int status, string message)
        {
            m_status = status;
            // -1 marks an item that has no error code. ErrorMessage relies on this value to choose
            // the format without a number.
            m_errorCode = -1;
            m_message = message;
        }

        /// <summary>
        /// Creates new instance of source control response.
        /// </summary>
        /// <param name="status">Status of response.</param>
        /// <param name="message">Message text.</param>
        /// <param name="displayMessage">Friendly error message.</param>
        public SourceControlResponseItem(int status, string message, string displayMessage)
        {
            m_status = status;
            m_errorCode = -1;
            m_message = message;
            // The display message is taken as given. Only error items with a non-empty display
            // message appear in ErrorDisplayMessage.
            m_displayMessage = displayMessage;
        }
        /// <summary>
        /// Errror Message
        /// </summary>
        /// <param name="status"></param>
        /// <param name="errorCode"></param>
        /// <param name="message"></param>
        public SourceControlResponseItem(int status, int errorCode, string message)
        {
            m_status = status;
            // Any code passed here, including -1, is stored as given. Passing -1 makes the item
            // format as if it had no code.
            m_errorCode = errorCode;
            m_message = message;
        }
        /// <summary>
        /// Errror Message
        /// </summary>
        /// <param name="status"></param>
        /// <param name="errorCode"></param>
        /// <param name="message"></param>
        /// <param name="displayMessage"></param>
        public SourceControlResponseItem(int status, int errorCode, string message, string displayMessage)
        {
            m_status = status;
            m_errorCode = errorCode;
            m_message = message;
            m_displayMessage = displayMessage;
        }

        /// <summary>
        /// Returns status of item.
        /// </summary>
        public int Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// Returns errorCode of item.
        /// </summary>
        public int ErrorCode
        {
            get { return m_errorCode; }
        }

        /// <summary>
        /// Returns message of response item.
        /// </summary>
        public string Message
        {
            get { return m_message; }
        }

        /// <summary>
        /// Returns DisplayMessage of response item.
        /// </summary>
        public string DisplayMessage => m_displayMessage;

        /// <summary>
        /// String representation of this instance.
        /// </summary>
        /// <returns>Returns string representation of this instance.</returns>
        public override string ToString()
        {
            return ToString(0, "this");
        }

        /// <summary>
        /// Returns string representation of specific object reference.
        /// </summary>
        /// <param name="alignPosition">Specifies alignPosition of the string content from left width.</param>
        /// <param name="paramName">Name of method parameter that holds this object.</param>
        /// <returns>Returns string representation of specific object reference.</returns>
        public string ToString(int alignPosition, string paramName)
        {
            // Unlike the list classes, this has no int.MaxValue check, because nothing here adds
            // to alignPosition.
            string tab = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}>>>>> Response item debug info\n", tab);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);
            sb.AppendFormat("\t{0}Status : '{1}'\n", tab, m_status);
            // ErrorCode and DisplayMessage are not part of this debug text.
            sb.AppendFormat("\t{0}Message : '{1}'\n", tab, m_message);
            sb.AppendFormat("{0}<<<<< Response item debug info\n", tab);

            return sb.ToString();
        }
    }
}
