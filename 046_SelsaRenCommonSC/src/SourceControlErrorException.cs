/*
 * An exception for a failed source control operation that can also carry the item involved and the
 * response received. Its Message adds the response's ErrorMessage to the base message.
 */
using SelsaRen.Common.SourceControl.Interfaces;
using System;
using System.Text;

namespace SelsaRen.Common.SC
{
    public class SourceControlErrorException : Exception
    {
        #region private members...

        private readonly ISourceControlItem m_sourceControlItem;
        private readonly ISourceControlResponse m_sourceControlResponse;

        #endregion private members

        /// <summary>
        /// Both the item and the response are null, so Message is just the given text.
        /// </summary>
        public SourceControlErrorException(string message) : this(message, null, null)
        {
        }

        public SourceControlErrorException(string message, ISourceControlItem file, ISourceControlResponse response) :
            base(message)
        {
            m_sourceControlItem = file;
            m_sourceControlResponse = response;
        }

        /// <summary>
        /// Uses a fixed generic message; the response text is still appended by Message.
        /// </summary>
        public SourceControlErrorException(ISourceControlItem file, ISourceControlResponse response)
            : base("Source Control error occurred")
        {
            m_sourceControlItem = file;
            m_sourceControlResponse = response;
        }

        public ISourceControlItem SourceControlItem => m_sourceControlItem;

        public ISourceControlResponse SourceControlResponse => m_sourceControlResponse;

        public override string Message
        {
            get
            {
                var builder = new StringBuilder(base.Message);
                if (m_sourceControlResponse != null)
                {
                    // Example: "Commit failed" with response "locked" gives "Commit failed
                    // locked". The space is only added when the base message is not empty.
                    if (builder.Length > 0)
                        builder.Append(" ");
                    builder.Append(m_sourceControlResponse.ErrorMessage);
                }
                return builder.ToString();
            }
        }
    }
}
