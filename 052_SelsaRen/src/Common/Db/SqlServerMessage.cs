/*
 * Holds a SQL Server message with its severity and counts severity 15 and above as an error. When
 * the message is built from a SqlError outside a procedure, its line is offset into the script.
 * Inside a procedure, the batch line is kept, and the procedure's own line and name go into the
 * details.
 */
using System;
using System.Data.SqlClient;

namespace SelsaRen.Common.Db
{
	public class SqlServerMessage : ServerMessageBase
	{
		/// <summary>
		/// The minimum sql error severity to consider an error. Anything below 15 is not an error.
		/// </summary>
		internal const int MIN_ERROR_SEVERITY = 15;
		private readonly string m_procedure;
		private readonly int m_lineNumber = -1;

		public SqlServerMessage(string message, int messageId, int severity, int scriptLine)
			: base(message, messageId, scriptLine)
		{
			Severity = severity;
		}

		internal SqlServerMessage(SqlError e, int scriptLine) : base(e.Message, e.Number, 0)
		{
			Severity = e.Class;
			this.m_procedure = e.Procedure;
			if (String.IsNullOrEmpty(this.m_procedure))
			{
				ScriptLine = scriptLine + e.LineNumber - 1;
				this.m_lineNumber = -1;
			}
			else
			{
				ScriptLine = scriptLine;
				this.m_lineNumber = e.LineNumber;
			}
		}

		protected override string ErrorMessage
		{
			get { return String.Format("Error {0}, Severity {1}", MessageId, Severity); }
		}

		public override bool IsError
		{
			get { return Severity >= MIN_ERROR_SEVERITY; }
		}

		protected override string ProcedureDetails
		{
			get
			{
				// The details stay empty unless both a procedure name and a positive line number
				// are known.
				if (!String.IsNullOrEmpty(this.m_procedure) && this.m_lineNumber > 0)
				{
					return String.Format(" (at line {0} within procedure '{1}')", this.m_lineNumber, this.m_procedure);
				}
				return "";
			}
		}
	}
}
