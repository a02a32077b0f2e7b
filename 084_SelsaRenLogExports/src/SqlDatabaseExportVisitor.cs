using System.IO;
using System.Text;

using SelsaRen.Common.Db;
using SelsaRen.Engine;
using SelsaRen.LogCore;

namespace SelsaRen.Log.Exports
{
    /// <summary>
	/// SQL database deserializer.
	/// </summary>
	public class SqlDatabaseExportVisitor : SqlExportVisitor
	{
		#region Members
		private Database m_database;
		private DatabaseStreamWriter m_databaseStreamWriter;
		private Stream m_errorStream;
		#endregion


		/// <summary>
		/// Initializes a new instance of the <see cref="SqlDatabaseExportVisitor"/> class.
		/// </summary>
		public SqlDatabaseExportVisitor(Database database, string errorFilePath,
										bool isServerUnderEvaluation, string productName,
										ExportVisitorColumns includedColumns)
			: base(string.Empty, isServerUnderEvaluation, productName, includedColumns)
		{
			m_database = database;
			// FileMode.Create empties an existing error file, so each export starts a new error
			// log; the file is opened here, before Open is called.
			m_errorStream = new FileStream(errorFilePath, FileMode.Create);
		}

		/// <summary>
		/// Gets value indicating if database deserializing has errors.
		/// </summary>
		public bool HasExecutionErrors
		{
			// False before Open has run, because no writer exists yet.
			get { return m_databaseStreamWriter != null && m_databaseStreamWriter.HasExecutionErrors; }
		}

		#region Database export specific

		public override void Close()
		{
			// Base close runs first so output written through the writer is flushed while the
			// error stream is still open.
			base.Close();
			if (m_errorStream != null)
			{
				m_errorStream.Flush();
				m_errorStream.Close();
				m_errorStream = null;
			}
		}

		public override void Open(bool append)
		{
			m_formatter = new SqlFormatter();
			m_databaseStreamWriter = new DatabaseStreamWriter(m_database, m_errorStream);
			// Generated SQL goes through this writer into the database writer, which runs it
			// against the database instead of writing a file.
			SetTextWriterAndFormatter(new StreamWriter(m_databaseStreamWriter, Encoding.Unicode), m_formatter);
		}

		#endregion

		#region Protected methods

		protected override void OutputNoRowsAvailableError(DmlLogOperation operation)
		{
			//SQL Database deserializer ignores visitors that do not have
			//value data available.
		}

		#region Overridden format tag methods

		protected override void WriteEmptyLineRaw()
		{
			//Ignore this for database export.
		}

        protected override void WriteGo()
        {
            // Each GO ends a batch, so flushing at that point sends the finished batch to the
            // database writer.
            FlushStreamWriter();
        }

		#endregion

		#endregion


	}
}
