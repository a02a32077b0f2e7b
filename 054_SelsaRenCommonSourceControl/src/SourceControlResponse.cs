using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers;
using System.Globalization;
using SelsaRen.Common.SourceControl.Properties;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Source control response that may be returned by source control operations.
    /// Contains table of success messages, warnings and errors.
    /// </summary>
    public class SourceControlResponse : ISourceControlResponse
    {
        #region Public fields

        /// <summary>
        /// Specifies error type of source control operation.
        /// </summary>
        public static int ErrorStatus = 1;

        /// <summary>
        /// Specifies warning type of source control operation.
        /// </summary>
        public static int WarningStatus = 2;

        /// <summary>
        /// Specifies success type of source control operation.
        /// </summary>
        public static int SuccessStatus = 0;

        /// <summary>
        /// Specifies info type of source control operation.
        /// </summary>
        public static int InfoStatus = 3;

        #endregion

        /// <summary>
        /// This is the single backing store for Items. Join, Clear and the Add methods all change
        /// it, and the status properties scan it on every call.
        /// </summary>
        private readonly SourceControlResponseList m_items = new SourceControlResponseList();

        private bool m_hasMergeConflict;
        private bool m_isPolicyWarning;

        /// <summary>
        /// Joins instance of source control response with this instance.
        /// </summary>
        /// <param name="response">Second instance of the source control response.</param>
        public void Join(ISourceControlResponse response)
        {
            // A null response or null Items list is ignored. The items are appended, not copied,
            // so both responses then refer to the same item objects.
            if (response?.Items != null)
                Items.AddRange(response.Items);
        }

        /// <summary>
        /// Clears the items in this response.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Adds success message to this response.
        /// </summary>
        /// <param name="message">Success message text.</param>
        public void AddSuccess(string message)
        {
            Add(new SourceControlResponseItem(SuccessStatus, message));
        }

        /// <summary>
        /// Adds success message to this response.
        /// </summary>
        /// <param name="format">Format text of success response.</param>
        /// <param name="args"> Array of arguments that are formatted and inserted into the format text.</param>
        public void AddSuccess(string format, params object[] args)
        {
            // string.Format is used here with the current culture, unlike ErrorMessage, which uses
            // the invariant culture. Braces in the format text must be escaped as "{{" and "}}".
            AddSuccess(string.Format(format, args));
        }

        /// <summary>
        /// Adds error message to this response.
        /// </summary>
        /// <param name="message">Error message text.</param>
        public void AddError(string message)
        {
            Add(new SourceControlResponseItem(ErrorStatus, message));
        }

        /// <summary>
        /// Adds error message to this response.
        /// </summary>
        /// <param name="errorCode">Error code of the message.</param>
        /// <param name="message">Error message text.</param>
        public void AddError(int errorCode, string message)
        {
            Add(new SourceControlResponseItem(ErrorStatus, errorCode, message));
        }

        /// <summary>
        /// Adds error message to this response.
        /// </summary>
        /// <param name="errorCode">Error code of the message.</param>
        /// <param name="message">Error message text.</param>
        /// <param name="displayMessage">Friendly error message.</param>
        public void AddError(int errorCode, string message, string displayMessage)
        {
            Add(new SourceControlResponseItem(ErrorStatus, errorCode, message, displayMessage));
        }

        /// <summary>
        /// Adds error message to this response.
        /// </summary>
        /// <param name="format">Format text of error response.</param>
        /// <param name="args">Array of arguments that are formatted and inserted into the format text.</param>
        public void AddError(string format, params object[] args)
        {
            AddError(string.Format(format, args));
        }

        /// <summary>
        /// Adds warning message to this response.
        /// </summary>
        /// <param name="message">>Warning message text.</param>
        public void AddWarning(string message)
        {
            Add(new SourceControlResponseItem(WarningStatus, message));
        }

        /// <summary>
        /// Adds warning message to this response.
        /// </summary>
        /// <param name="format">Format text of warning response.</param>
        /// <param name="args">Array of arguments that are formatted and inserted into the format text.</param>
        public void AddWarning(string format, params object[] args)
        {
            AddWarning(string.Format(format, args));
        }

        /// <summary>
        /// Returns collection of response items.
        /// </summary>
        public ISourceControlResponseList Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// Returns true if response has zero items and its status is success.
        /// </summary>
        public bool IsEmpty
        {
            // This is true only when there are no items. A response that holds only success
            // messages is not empty.
            get { return m_items.Count == 0; }
        }

        /// <summary>
        /// Returns true if response item status is error.
        /// </summary>
        public bool IsError
        {
            get
            {
                foreach (ISourceControlResponseItem item in Items)
                {
                    // The cast assumes every item is a SourceControlResponseItem. An item of any
                    // other ISourceControlResponseItem type that was added through Join throws
                    // InvalidCastException.
                    if (((SourceControlResponseItem)item).Status == ErrorStatus)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if response item status is warning.
        /// </summary>
        public bool IsWarning
        {
            get
            {
                foreach (ISourceControlResponseItem item in Items)
                {
                    // Any single warning makes this true, even when errors are also present.
                    if (((SourceControlResponseItem)item).Status == WarningStatus)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if response item status is info.
        /// </summary>
        public bool IsInfo
        {
            get
            {
                foreach (ISourceControlResponseItem item in Items)
                {
                    if (((SourceControlResponseItem)item).Status == InfoStatus)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns error message of the response.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                string errorMessage = string.Empty;
                // The foreach casts each item to SourceControlResponseItem, so another item type
                // throws.
                foreach (SourceControlResponseItem item in Items)
                {
                    if (item.Status == ErrorStatus)
                    {
                        // An ErrorCode of -1 means no code was given, and the plain error resource
                        // is used. Any other value, including 0, uses the numbered resource.
                        string displayedError = (item.ErrorCode == -1) ? string.Format(CultureInfo.InvariantCulture, Resources.SCERROR, item.Message): string.Format(CultureInfo.InvariantCulture, Resources.SCNUMERICALERROR, item.ErrorCode, item.Message);
                        // Each error is followed by "\n", so the result ends with a newline when
                        // at least one error exists and is empty otherwise.
                        errorMessage = string.Format(CultureInfo.InvariantCulture, "{0}{1}\n", errorMessage, displayedError);
                    }
                }
                return errorMessage;
            }
        }

        /// <summary>
        /// Returns friendly error message of the response.
        /// </summary>
        public string ErrorDisplayMessage
        {
            get
            {
                string realErrorMessage = string.Empty;
                foreach (SourceControlResponseItem item in Items)
                {
                    if (item.Status == ErrorStatus && !string.IsNullOrEmpty(item.DisplayMessage))
                    {
                        // The lines are joined without a trailing newline, unlike ErrorMessage.
                        // Errors that have no display message are left out.
                        if (realErrorMessage != string.Empty)
                            realErrorMessage += "\n";
                        realErrorMessage += item.DisplayMessage;
                    }
                }
                return realErrorMessage;
            }
        }

        /// <summary>
        /// Returns warning message of the response.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                var warningMessage = new StringBuilder();
                foreach (SourceControlResponseItem item in Items)
                {
                    if (item.Status == WarningStatus)
                        warningMessage.AppendLine(item.Message);
                }
                return warningMessage.ToString();
            }
        }

        /// <summary>
        /// Returns info message of the response.
        /// </summary>
        public string InfoMessage
        {
            get
            {
                var infoMessage = new StringBuilder();
                foreach (SourceControlResponseItem item in Items)
                {
                    if (item.Status == InfoStatus)
                        infoMessage.AppendLine(item.Message);
                }
                return infoMessage.ToString();
            }
        }

        /// <summary>
        /// These flags are set only through SetMergeConflict and SetPolicyWarning. Clear and Join
        /// do not touch them.
        /// </summary>
        public bool HasMergeConflict => m_hasMergeConflict;

        public bool IsPolicyWarning => m_isPolicyWarning;

        /// <summary>
        /// Adds response item to the response.
        /// </summary>
        /// <param name="item">Response item to be added.</param>
        private void Add(SourceControlResponseItem item)
        {
            Items.Add(item);
        }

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
        public virtual string ToString(int alignPosition, string paramName)
        {
            // Items are printed at alignPosition + 1, so int.MaxValue would overflow.
            if (alignPosition == int.MaxValue)
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");

            string tab = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}>>>>> Response debug info\n", tab);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);
            sb.Append(m_items.ToString(alignPosition + 1, "SourceControlResponse.items"));
            sb.AppendFormat("{0}<<<<< Response debug info\n", tab);

            return sb.ToString();
        }

        public void SetMergeConflict()
        {
            m_hasMergeConflict = true;
        }

        public void SetPolicyWarning()
        {
            m_isPolicyWarning = true;
        }
    }
}
