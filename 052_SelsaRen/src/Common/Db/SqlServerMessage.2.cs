/*
 * Holds one SQL Server message, built either from explicit values or from a SqlError. Its severity
 * decides whether it counts as an error. For a SqlError, the server's batch-relative line is
 * mapped onto a script line unless the error came from a procedure, in which case the procedure's
 * own line is kept apart. Message adds a header with id, severity and locations to errors only;
 * other messages pass through unchanged.
 */
using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Text;

namespace SelsaRen.Common.Db
{
    public class SQLServerMessage
    {
        /// <summary>
        /// Severity 15 and above counts as an error, and anything lower is informational.
        /// </summary>
        internal const int MinErrorSeverity = 15;
        readonly string message;

        public SQLServerMessage(string message, int messageId, int severity, int scriptLine)
        {
            MsgId = messageId;
            this.message = message;
            Severity = severity;
            ScriptLine = scriptLine;
        }

        internal SQLServerMessage(SqlError e) : this(e, 1)
        {
        }

        readonly string procedure;
        readonly int lineNumber = -1;

        internal SQLServerMessage(SqlError e, int scriptLine)
        {
            MsgId = e.Number;
            message = e.Message;
            Severity = e.Class;
            procedure = e.Procedure;
            if (string.IsNullOrEmpty(procedure))
            {
                ScriptLine = scriptLine + (e.LineNumber - 1);
                lineNumber = -1;
            }
            else
            {
                ScriptLine = scriptLine;
                lineNumber = e.LineNumber;
            }
        }

        public bool IsError
        {
            get { return Severity >= MinErrorSeverity; }
        }

        public string Message
        {
            get
            {
                if (IsError == true)
                {
                    var sb = new StringBuilder();
                    sb.AppendFormat("Error {0}, Severity {1}", MsgId, Severity);
                    if (ScriptLine > 0)
                        sb.AppendFormat(", Line {0}", ScriptLine);
                    // The procedure suffix appears only when both a procedure name and a positive
                    // line within it were recorded.
                    if (!string.IsNullOrEmpty(procedure) && lineNumber > 0)
                        sb.AppendFormat(" (at line {0} within procedure '{1}')",
                            lineNumber, procedure);
                    sb.AppendLine();
                    // Text beginning with "Line ", in any case, is cut to start at its first
                    // colon, dropping the leading line prefix.
                    if (message.ToUpper().StartsWith("LINE ") == true)
                    {
                        sb.Append(message.Substring(message.IndexOf(":")));
                    }
                    else
                    {
                        sb.Append(message);
                    }
                    return sb.ToString();
                }
                else
                    return message;
            }
        }

        public int MsgId { get; }

        public int ScriptLine { get; }

        public int Severity { get; }
    }
}
