/*
 * Wraps a SQL Server message or a client-side failure with its severity and the script line it
 * belongs to, and counts severity 15 and above as an error.
 */
using SelsaRen.Common.Db;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.MsSQL.Db
{
    public class SqlServerMessage : BaseServerMessage
    {
        internal const int MIN_ERROR_SEVERITY = 15;
        private readonly string m_procedure;
        private readonly int m_lineNumber = -1;
  
        public SqlServerMessage(string message, int messageId, int severity, int scriptLine)
            : base(message, messageId, scriptLine)
        {
            Severity = severity;
        }

        internal SqlServerMessage(SqlError error, int scriptLine)
            : base(error.Message, error.Number, 0)
        {
            Severity = error.Class;
            m_procedure = error.Procedure;
            if (string.IsNullOrEmpty(m_procedure))
            {
                this.ScriptLine = scriptLine + error.LineNumber - 1;
                m_lineNumber = -1;
            }
            else
            {
                this.ScriptLine = scriptLine;
                // Inside a procedure the batch line is kept as is, and the procedure's own line is
                // shown through ProcedureDetails only when it is positive.
                m_lineNumber = error.LineNumber;
            }
        }

        protected override string ErrorMessage => string.Format("Error {0}, Severity {1}", MessageId, Severity);

        public override bool IsError => Severity >= MIN_ERROR_SEVERITY;

        protected override string ProcedureDetails
        {
            get
            {
                if (!string.IsNullOrEmpty(m_procedure) && m_lineNumber > 0)
                {
                    return string.Format(" (at line {0} within procedure " + "'{1}')", m_lineNumber, m_procedure);
                }
                return "";
            }
        }
    }
}
