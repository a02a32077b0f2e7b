namespace SelsaRen.Trigger.Core
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;

	using SelsaRen.Trigger.Core;
	using SelsaRen.Trigger.Utility;

	/// <summary>
	/// This class contain wrappers on connection and query lower level layers
	/// </summary>
	public class DataLayer
	{
		/// <summary>
		/// internal connection holder
		/// </summary>
		static SqlConnectionErrorHelper connHelper = new SqlConnectionErrorHelper();
		/// <summary>
		/// Shared by all callers; it is reset only by ClearErrors, so it stays true after a failure
		/// until the next BatchExecute or ClearErrors.
		/// </summary>
		static bool factError = false;
		/// <summary>
		/// return the connection helper
		/// </summary>
		public static SqlConnectionErrorHelper ConnectionHelper
		{
			get
			{
				return connHelper;
			}
		}

		/// <summary>
		/// return the last error
		/// </summary>
		public static ArrayList Errors
		{
			get
			{
				return connHelper.Errors;
			}
		}
		/// <summary>
		/// return true if last sql command was failed
		/// </summary>
		public static bool FactError
		{
			get
			{
				return factError;
			}
		}
		/// <summary>
		/// return delimiter text
		/// </summary>
		public static string SqlDelimiter
		{
			get
			{
				// Text placed between scripts so that BatchExecute later sees the lone GO line and
				// splits on it.
				return Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine;
			}
		}
		/// <summary>
		/// Adds all errors to string collection
		/// </summary>
		/// <param name="objList"></param>
		public static void AddErrors(ICollection<string> objList)
		{
			for (int i = 0; i < connHelper.Errors.Count; i++)
			{
				SQLError err = (SQLError)connHelper.Errors[i];
				if (err.ErrorDesc.HasLength())
				{
					// Splitting on both characters leaves empty pieces for CRLF; those are
					// skipped, and one empty line is added after each error as a separator.
					string[] errorSplit = err.ErrorDesc.Split('\n', '\r');
					foreach (string s in errorSplit)
					{
						if (s.HasLength())
						{
							objList.Add(s);
						}
					}
					objList.Add(String.Empty);
				}
			}
		}
		/// <summary>
		/// Execute the batch command as separated sql commands
		/// </summary>
		/// <param name="CommandText"></param>
		/// <param name="CompileOnly"></param>
		public static string BatchExecute(string CommandText, bool CompileOnly)
		{
			int lineNumber = 0;
			// Splitting on the chars of NewLine turns each CRLF into a line plus an empty line, so
			// lineNumber counts roughly twice per source line and blank lines get appended to the
			// batch.
			string[] lines = CommandText.Split(Environment.NewLine.ToCharArray());
			StringBuilder sqlCommand = new StringBuilder();
			// Errors from earlier calls are dropped here, so the returned string holds only this
			// batch's errors.
			ClearErrors();
			SqlConnection conn = connHelper.GetSafeConnection();
			if (conn == null)
			{
				connHelper.AddConnectionError();
				factError = true;
				return connHelper.GetErrorsString();
			}
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = conn;
				command.CommandTimeout = CoreOptions.ConnectionTimeout;
				if (CompileOnly)
				{
					// With PARSEONLY on, the server only checks syntax; every batch below runs on
					// the same command and connection so the setting applies to them.
					command.CommandText = "SET PARSEONLY ON";
					command.ExecuteNonQuery();
				}
				foreach (string line in lines)
				{
					// GO is matched case-insensitively and only when alone on its line; GO is
					// never sent to the server.
					if (line.Trim().ToUpper() != "GO")
					{
						sqlCommand.Append(line + Environment.NewLine);
					}
					else
					{
						command.CommandText = sqlCommand.ToString();
						// A failing batch is recorded but does not stop later batches.
						ExecuteNonQueryWithErrors(command, lineNumber);
						sqlCommand.Length = 0;
					}
					lineNumber++;               
				}
				// Text after the last GO, or a script with no GO, still runs as a final batch.
				if(sqlCommand.Length != 0)
				{
					command.CommandText = sqlCommand.ToString();
					ExecuteNonQueryWithErrors(command, lineNumber);
				}
				// If a SqlException escapes before this point, PARSEONLY is not turned off here.
				if (CompileOnly)
				{
					command.CommandText = "SET PARSEONLY OFF";
					command.ExecuteNonQuery();
				}
			}
			catch (SqlException r)
			{
				connHelper.AddErrors(r,0);
				factError = true;
				return connHelper.GetErrorsString();
			}
			return connHelper.GetErrorsString();
		}
		/// <summary>
		/// Clears error conteiner
		/// </summary>
		public static void ClearErrors()
		{
			factError = false;
			connHelper.Errors.Clear();
		}
		/// <summary>
		/// Create a sql parameter with specified type, size etc.
		/// </summary>
		/// <param name="paramName"></param>
		/// <param name="type"></param>
		/// <param name="size"></param>
		/// <param name="val"></param>
		/// <param name="direction"></param>
		public static SqlParameter CreateParameter(string paramName, SqlDbType type, int size, object val, ParameterDirection direction)
		{
			return new SqlParameter { ParameterName = paramName, Size = size, Value = val, SqlDbType = type, Direction = direction };
		}
		/// <summary>
		/// Create a sql parameter with default direction
		/// </summary>
		/// <param name="paramName"></param>
		/// <param name="type"></param>
		/// <param name="size"></param>
		/// <param name="val"></param>
		public static SqlParameter CreateParameter(string paramName, SqlDbType type, int size, object val)
		{
		    return CreateParameter(paramName, type, size, val, ParameterDirection.Input);
		}

		/// <summary>
		/// Execute non query with errors
		/// </summary>
		/// <param name="command"></param>
		/// <param name="lineNumber"></param>
		/// <param name="isRepository"></param>
		public static int ExecuteNonQueryWithErrors(string command, int lineNumber, bool isRepository)
		{
			SqlConnection conn = connHelper.GetSafeConnection();
            // Any non-empty repository name sends the command to a new connection on the
            // repository database, whatever isRepository says.
            if (TriggerInfo.Audit.RepositoryName != string.Empty)
            {
                // The database name is swapped by plain text replace, so any other part of the
                // connection string containing the same text is changed too.
                conn = new SqlConnection(SQLServer.Server.ConnectionString.Replace(SQLServer.Server.Database.Name, TriggerInfo.Audit.RepositoryName));
                conn.Open();
            }
			if (conn == null)
			{
				factError = true;
				connHelper.AddConnectionError();
				return -1;
			}
			SqlCommand toExec = conn.CreateCommand();
			toExec.CommandTimeout = CoreOptions.ConnectionTimeout;
			toExec.CommandText = command;
			return ExecuteNonQueryWithErrors(toExec, lineNumber);
		}
		/// <summary>
		/// Execute NonQuery sql command and add error to errors.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="lineNumber"></param>
		public static int ExecuteNonQueryWithErrors(SqlCommand command, int lineNumber)
		{
			int res = 0;
			try
			{
				// Reopens a closed connection; a connection that is already open is used as is.
				if (command.Connection.State == System.Data.ConnectionState.Closed)
					command.Connection.Open();
				res = command.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				// Only SqlException is caught; other exceptions reach the caller. On error the
				// result is 0.
				connHelper.AddErrors(ex, 0);
				factError = true;
			}
			return res;
		}
		/// <summary>
		/// Execute command wuth error checking
		/// </summary>
		/// <param name="commandText"></param>
		public static DataTable ExecuteQuery(string commandText)
		{
			DataTable t = new DataTable();
			SqlConnection conn = connHelper.GetSafeConnection();
			if (conn != null)
			{
				// The adapter opens and closes the connection itself when it is closed; exceptions
				// from Fill are not caught here.
				SqlDataAdapter adapter = new SqlDataAdapter(commandText, conn);
				adapter.Fill(t);
			}
			else
			{
				connHelper.AddConnectionError();
				factError = true;
			}
			return t;
		}
		/// <summary>
		/// Execute query with errors checking
		/// </summary>
		/// <param name="command"></param>
		/// <param name="lineNumber"></param>
		public static SqlDataReader ExecuteQueryWithErrors(SqlCommand command, int lineNumber)
		{
			try
			{
				if (command.Connection.State == System.Data.ConnectionState.Closed)
					command.Connection.Open();
				// The reader keeps the connection busy until it is closed; null is returned on
				// SqlException.
				return command.ExecuteReader();
			}
			catch (SqlException sqlError)
			{
				connHelper.AddErrors(sqlError, 0);
				factError = true;
			}
			return null;
		}

		/// <summary>
		/// Executes a query with errors
		/// </summary>
		/// <param name="commandText"></param>
		/// <param name="lineNumber"></param>
		/// <param name="isRepository"></param>
		public static SqlDataReader ExecuteQueryWithErrors(string commandText, int lineNumber, bool isRepository)
		{
			SqlConnection conn = connHelper.GetSafeConnection();
			if (isRepository)
			{
				conn = new SqlConnection(SQLServer.Server.ConnectionString.Replace(SQLServer.Server.Database.Name, TriggerInfo.Audit.RepositoryName));
				conn.Open();
			}
			if (conn == null)
			{
				factError = true;
				connHelper.AddConnectionError();
				return null;
			}

			return ExecuteQueryWithErrors(new SqlCommand(commandText, conn) { CommandTimeout = CoreOptions.ConnectionTimeout }, lineNumber);
		}
		/// <summary>
		/// Execute scalar query with errors
		/// </summary>
		/// <param name="CommandText"></param>
		/// <param name="FieldName"></param>
		public static object ExecuteScalar(string CommandText, string FieldName)
		{
			object res = null;
			// With a field name the first row's column is read through a DataTable; an empty
			// result gives null.
			if (FieldName.HasLength())
			{
				DataTable t = ExecuteQuery(CommandText);
				if (t.Rows.Count > 0)
					res = t.Rows[0][FieldName];
			}
			else
			{
				SqlConnection conn = connHelper.GetSafeConnection();
				if (conn == null)
				{
					connHelper.AddConnectionError();
					factError = true;
					return res;
				}
				if (conn.State == System.Data.ConnectionState.Closed)
					conn.Open();
				try
				{
					res = new SqlCommand(CommandText, conn) { CommandTimeout = CoreOptions.ConnectionTimeout }.ExecuteScalar();
				}
				catch (SqlException sqlException)
				{
					connHelper.AddErrors(sqlException, 0);
					factError = true;
				}
				finally
				{
					// The connection is closed even when the query fails.
					conn.Close();
				}
			}
			return res;

		}
		/// <summary>
		/// Execute scalar query with errors
		/// </summary>
		/// <param name="CommandText"></param>
		public static object ExecuteScalar(string CommandText)
		{
			return ExecuteScalar(CommandText, "");
		}
		/// <summary>
		/// Execute scalar query with errors
		/// </summary>
		/// <param name="command"></param>
		/// <param name="lineNumber"></param>
		public static int ExecuteScalarWithErrors(SqlCommand command, int lineNumber)
		{
			try
			{        
				object res = command.ExecuteScalar();
				if (res == null)
					return 0;
				// The cast throws InvalidCastException for any non-int result, and a DBNull result
				// also throws; that exception is not caught.
				return (int)res;
			}
			catch (SqlException sqlException)
			{
				connHelper.AddErrors(sqlException, 0);
				factError = true;
				return 0;
			}
		}
		/// <summary>
		/// Execute scalar query with errors
		/// </summary>
		/// <param name="scriptCommand"></param>
		/// <param name="lineNumber"></param>
		/// <param name="IsRepository"></param>
		public static int ExecuteScalarWithErrors(string scriptCommand, int lineNumber, bool IsRepository)
		{
			SqlConnection conn = connHelper.GetSafeConnection();
			if (IsRepository)
			{
				conn = new SqlConnection(SQLServer.Server.ConnectionString.Replace(SQLServer.Server.Database.Name, TriggerInfo.Audit.RepositoryName));
				conn.Open();
			}
			if (conn == null)
			{
				factError = true;
				connHelper.AddConnectionError();
				return 0;
			}
			try
			{
				SqlCommand command = conn.CreateCommand();
				command.CommandText = scriptCommand;
				command.CommandTimeout = CoreOptions.ConnectionTimeout;
				return ExecuteScalarWithErrors(command, lineNumber);
			}
			catch (SqlException sqlException)
			{
				connHelper.AddErrors(sqlException, 0);
				factError = true;
				return 0;
			}
		}

		public static string SqlQuoted(string text)
		{
			// Doubling single quotes keeps O'Neil as 'O''Neil' inside a literal.
			return String.Format("'{0}'", text.Replace("'", "''"));
		}

		public static string SquareQuoted(string text)
		{
			// Only text already wrapped in brackets is changed; any other text is returned
			// unchanged.
			if (text.StartsWith("[") && text.EndsWith("]"))
			{
				return "[" + text.Replace("]", "]]") + "]";
			}
			return text;
		}
	}
}
