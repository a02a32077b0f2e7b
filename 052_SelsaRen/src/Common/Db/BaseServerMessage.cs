using System.Text;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// One message a server returned while a script ran, tied to the script line it belongs to.
    /// Errors are shown with a header built by the derived class; other messages as they came.
    /// </summary>
    public abstract class BaseServerMessage
    {
        private readonly string m_message;

        protected BaseServerMessage(string message, int messageId, int scriptLine)
        {
            m_message = message;
            MessageId = messageId;
            ScriptLine = scriptLine;
        }

        public abstract bool IsError { get; }

        public string Message
        {
            get
            {
                if (!IsError)
                {
                    return m_message;
                }

                var sb = new StringBuilder();
                sb.Append(ErrorMessage);
                if (ScriptLine > 0)
                {
                    sb.AppendFormat(", Line {0}", ScriptLine);
                }
                sb.Append(ProcedureDetails);
                sb.AppendLine();
                // The server's own "Line N:" prefix is dropped, the header already gives the line.
                if (m_message.ToUpper().StartsWith("LINE "))
                {
                    sb.Append(m_message.Substring(m_message.IndexOf(":")));
                }
                else
                {
                    sb.Append(m_message);
                }
                return sb.ToString();
            }
        }

        public int MessageId { get; }

        public int ScriptLine { get; protected set; }

        public int Severity { get; protected set; }

        protected abstract string ErrorMessage { get; }

        protected abstract string ProcedureDetails { get; }
    }
}
