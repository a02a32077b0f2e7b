/*
 * Sends before/after SQL to a database instead of a file: Open wraps a DatabaseStreamWriter in a
 * Unicode StreamWriter, each GO flushes the buffered text to it, and Close shuts the error stream
 * that was handed to that writer.
 */
using System.IO;

using SelsaRen.Common.Db;
using SelsaRen.Engine;
using SelsaRen.Log.Core;
using SelsaRen.Log.Core.Export;

namespace SelsaRen.Log.Exports
{
	public class BeforeAfterDatabaseExportVisitor : BeforeAfterSqlExportVisitor
	{
		private Database m_database;
		private DatabaseStreamWriter m_databaseStreamWriter;
		private Stream m_errorStream;

		public BeforeAfterDatabaseExportVisitor(Database database, string productName, string errorFilePath, bool isServerUnderEvaluation)
			:base(string.Empty, isServerUnderEvaluation, productName)
		{
			m_database = database;
			// FileMode.Create empties any existing error file as soon as the visitor is
			// constructed, even before Open runs.
			m_errorStream = new FileStream(errorFilePath, FileMode.Create);
		}

		public bool HasExecutionErrors
		{
			// Returns false until Open has created the writer.
			get { return m_databaseStreamWriter != null && m_databaseStreamWriter.HasExecutionErrors; }
		}

		public override void Open(bool append)
		{
			m_formatter = new SqlFormatter();
			m_databaseStreamWriter = new DatabaseStreamWriter(m_database, m_errorStream);
			SetTextWriterAndFormatter(new StreamWriter(m_databaseStreamWriter, System.Text.Encoding.Unicode), m_formatter);
		}

		public override void Close()
		{
			base.Close();
			if (m_errorStream != null)
			{
				m_errorStream.Flush();
				m_errorStream.Close();
				m_errorStream = null;
			}
		}

		protected override void OutputNoRowsAvailableError(DmlLogOperation operation)
		{
		}

		protected override void WriteEmptyLineRaw()
		{
			//empty line for commented SQL is not needed
		}

		protected override void WriteGo()
		{
			// Each GO flushes the text so far, passing it on to the database writer.
			FlushStreamWriter();
		}
	}
}
