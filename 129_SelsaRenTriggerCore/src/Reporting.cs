/*
 * Runs the audit report procedures and returns their rows as a DataTable. Each report method opens
 * a connection, switched to the audit repository database when one is named, and starts a
 * reporting session. It registers each filter value through its own parameterized call, runs the
 * report procedure with literal arguments built by CheckValue and ConvertDate, and ends the
 * session. Failures come back through the errors out parameter together with an empty table. The
 * static IsCanceled flag is shared by all calls and is checked while result rows are
 * post-processed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SelsaRen.Trigger.Core
{
	public class Reporting
	{
		/// <summary>
		/// Shared by every report call; setting it stops row post-processing, which then returns
		/// the table as it stands.
		/// </summary>
		static bool m_isCanceled;

		public static bool IsCanceled
		{
			get { return m_isCanceled; }
			set { m_isCanceled = value; }
		}
		/// <summary>
		/// Turns a filter string into a SQL literal: blank or {All} becomes NULL; otherwise quotes
		/// are doubled and the value is wrapped, so it's becomes 'it''s'.
		/// </summary>
		public static string CheckValue(string val)
		{
			if (val == "{All}" || string.IsNullOrWhiteSpace(val))
				return "NULL";
			return string.Format("'{0}'", val.Replace("'", "''"));
		}

		/// <summary>
		/// A null date becomes NULL; otherwise the value must be a DateTime and is written as a
		/// quoted yyyyMMdd literal with no time part.
		/// </summary>
		public static string ConvertDate(object date)
		{
			if (date == null)
				return "NULL";
			DateTime dt = (DateTime)date;
			return string.Format("'{0}'", dt.ToString("yyyyMMdd"));
		}

		public static DataTable GetAggregateReportData(ICollection<string> database, ICollection<string> tableName,
			ICollection<string> application, ICollection<string> computer, object endDate, object startDate, int rows,
			ICollection<string> action, ICollection<string> user, int groupByDate, bool groupByTableName, bool groupByModifiedBy,
			bool groupByAction, bool groupByApplication, bool groupByComputer, string whereClause, out string errors)
		{
			DataLayer.ClearErrors();
			errors = string.Empty;
			SqlConnection cn = DataLayer.ConnectionHelper.GetSafeConnection();
			// With a repository name set, a new connection is opened on the server connection
			// string with the current database name replaced, so Database=Sales becomes
			// Database=AuditRepo for a repository named AuditRepo.
			if(TriggerInfo.Audit.RepositoryName != "")
			{
				cn = new SqlConnection(SQLServer.Server.ConnectionString.Replace(SQLServer.Server.Database.Name, TriggerInfo.Audit.RepositoryName));
				cn.Open();
			}

			// A null connection is reported with the helper's connection error message and an
			// empty table.
			if (cn == null)
			{
				errors = DataLayer.ConnectionHelper.ConnectionErrorMessage;
				return new DataTable();
			}

			try
			{
				SqlCommand cmd = cn.CreateCommand();
				cmd.CommandTimeout = CoreOptions.ConnectionTimeout;

				// When the start call fails, the session is ended and started once more; a second
				// failure falls to the outer catch blocks below.
				try
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingStart";
					cmd.ExecuteNonQuery();
				}
				catch
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingEnd";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingStart";
					cmd.ExecuteNonQuery();
				}

				DataLayer.Errors.Clear();

				// The report procedure call below carries no filter lists, so they are registered
				// first, in the same session.
				FillFilterValues(cmd, database, "DATABASE");
				FillFilterValues(cmd, tableName, "TABLE_NAME");
				FillFilterValues(cmd, user, "USER_NAME");
				FillFilterValues(cmd, action, "ACTION_ID");
				FillFilterValues(cmd, computer, "HOST_NAME");
				FillFilterValues(cmd, application, "APP_NAME");

				// Arguments are literal text: dates as quoted yyyyMMdd or NULL, whereClause
				// through CheckValue, rows and groupByDate as numbers, and each grouping switch as
				// 1 or 0.
				string commandText = string.Format("exec {0} {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
					"[dbo].[AUDIT_prc_AggregateReport]", ConvertDate(startDate), ConvertDate(endDate), CheckValue(whereClause), rows.ToString(),
					groupByDate.ToString(), groupByTableName ? "1" : "0", groupByModifiedBy ? "1" : "0", groupByAction ? "1" : "0",
					groupByApplication ? "1" : "0", groupByComputer ? "1" : "0");

				cmd.CommandText = commandText;
				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				DataTable table = new DataTable();
				adapter.Fill(table);

				foreach (DataRow row in table.Rows)
				{
					object[] objArray = row.ItemArray;
					for (int index = 0; index < objArray.Length; ++index)
					{
						if (!(objArray[index] as string).HasLength())
							objArray[index] = "";

						if (IsCanceled)
							return table;
					}
				}

				cmd.CommandText = "exec dbo.AUDIT_prc_ReportingEnd";
				cmd.ExecuteNonQuery();
				return table;
			}
			catch (SqlException ex)
			{
				// Error 2812 is reported, per the message text, as a missing stored procedure with
				// an upgrade hint. Other SQL errors are collected by the connection helper and
				// returned as its error string.
				if (ex.Number == 2812)
					errors = "Stored procedure not found.\nUse upgrade_script.sql from application directory.";
				else
				{
					DataLayer.ConnectionHelper.AddErrors(ex, 1);
					errors = DataLayer.ConnectionHelper.GetErrorsString();
				}
			}
			catch (Exception ex)
			{
				// Any other exception is reported by its message alone.
				errors = ex.Message;
			}
			return new DataTable();
		}

		/// <summary>
		/// Same session flow as the aggregate report, filtered by database, schema, user, action,
		/// host and application, with old and new value texts passed through CheckValue.
		/// </summary>
		public static DataTable GetDDLReportData(ICollection<string> database, ICollection<string> owner, ICollection<string> user,
			object endDate, object startDate, ICollection<string> action, string oldValue, string newValue, int rows,
			ICollection<string> hostName, ICollection<string> appName, string whereClause, out string errors)
		{
			DataLayer.ClearErrors();
			errors = string.Empty;
			SqlConnection cn = DataLayer.ConnectionHelper.GetSafeConnection();
			if(TriggerInfo.Audit.RepositoryName != "")
			{
				cn = new SqlConnection(SQLServer.Server.ConnectionString.Replace(SQLServer.Server.Database.Name, TriggerInfo.Audit.RepositoryName));
				cn.Open();
			}

			if (cn == null)
			{
				errors = DataLayer.ConnectionHelper.ConnectionErrorMessage;
				return new DataTable();
			}

			try
			{
				SqlCommand cmd = cn.CreateCommand();
				cmd.CommandTimeout = CoreOptions.ConnectionTimeout;

				try
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingStart";
					cmd.ExecuteNonQuery();
				}
				catch
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingEnd";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingStart";
					cmd.ExecuteNonQuery();
				}
				DataLayer.Errors.Clear();

				FillFilterValues(cmd, database, "DATABASE");
				FillFilterValues(cmd, owner, "SCHEMA");
				FillFilterValues(cmd, user, "USER_NAME");
				FillFilterValues(cmd, action, "ACTION_ID");
				FillFilterValues(cmd, hostName, "HOST_NAME");
				FillFilterValues(cmd, appName, "APP_NAME");

				string commandText = string.Format("exec {0} {1}, {2}, {3}, {4}, {5}, {6}", "[dbo].[AUDIT_prc_DDLReport]",
					ConvertDate(startDate), ConvertDate(endDate), CheckValue(oldValue), CheckValue(newValue), CheckValue(whereClause), rows.ToString());

				cmd.CommandText = commandText;
				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				DataTable table = new DataTable();
				adapter.Fill(table);
				// Here the session ends before post-processing, so a cancel during the loop leaves
				// no session open.
				cmd.CommandText = "exec dbo.AUDIT_prc_ReportingEnd";
				cmd.ExecuteNonQuery();

				foreach (DataRow ddlReport in table.Rows)
				{
					object[] objArray = ddlReport.ItemArray;
					for (int index = 0; index < objArray.Length; ++index)
					{
						if(IsCanceled)
							return table;
						// DBNull cells become empty strings; AcceptChanges below keeps each row
						// Unchanged, so the edits do not show as pending modifications.
						if (objArray[index] == DBNull.Value)
							ddlReport[index] = "";
					}
					ddlReport.AcceptChanges();
				}
				return table;
			}
			catch (SqlException ex)
			{
				if (ex.Number == 2812)
					errors = "Stored procedure not found.\nUse the upgrade_script.sql script from the application directory.";
				else
				{
					DataLayer.ConnectionHelper.AddErrors(ex, 1);
					errors = DataLayer.ConnectionHelper.GetErrorsString();
				}
			}
			catch (Exception ex)
			{
				errors = ex.Message;
			}
			return new DataTable();
		}

		/// <summary>
		/// Same flow as GetDDLReportData, with table, owner and field name filters added, calling
		/// the standard report procedure.
		/// </summary>
		public static DataTable GetStandardReportData(ICollection<string> database, ICollection<string> tableName,
			ICollection<string> owner, ICollection<string> fieldName, ICollection<string> user, object endDate, object startDate,
			ICollection<string> action, string oldValue, string newValue, int rows, ICollection<string> hostName, ICollection<string> appName,
			string whereClause, out string errors)
		{
			DataLayer.ClearErrors();
			errors = string.Empty;
			SqlConnection cn = DataLayer.ConnectionHelper.GetSafeConnection();
			if(TriggerInfo.Audit.RepositoryName != "")
			{
				cn = new SqlConnection(SQLServer.Server.ConnectionString.Replace(SQLServer.Server.Database.Name, TriggerInfo.Audit.RepositoryName));
				cn.Open();
			}

			if (cn == null)
			{
				errors = DataLayer.ConnectionHelper.ConnectionErrorMessage;
				return new DataTable();
			}

			try
			{
				SqlCommand cmd = cn.CreateCommand();
				cmd.CommandTimeout = CoreOptions.ConnectionTimeout;

				try
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingStart";
					cmd.ExecuteNonQuery();
				}
				catch
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingEnd";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingStart";
					cmd.ExecuteNonQuery();
				}

				DataLayer.Errors.Clear();

				FillFilterValues(cmd, database, "DATABASE");
				FillFilterValues(cmd, tableName, "TABLE_NAME");
				FillFilterValues(cmd, owner, "TABLE_OWNER");
				FillFilterValues(cmd, fieldName, "FIELD_NAME");
				FillFilterValues(cmd, user, "USER_NAME");
				FillFilterValues(cmd, action, "ACTION_ID");
				FillFilterValues(cmd, hostName, "HOST_NAME");
				FillFilterValues(cmd, appName, "APP_NAME");

				string commandText = string.Format("exec {0} {1}, {2}, {3}, {4}, {5}, {6}", "[dbo].[AUDIT_prc_StandardReport]",
					ConvertDate(startDate), ConvertDate(endDate), CheckValue(oldValue), CheckValue(newValue), CheckValue(whereClause), rows.ToString());

				cmd.CommandText = commandText;
				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				DataTable table = new DataTable();
				adapter.Fill(table);
				cmd.CommandText = "exec dbo.AUDIT_prc_ReportingEnd";
				cmd.ExecuteNonQuery();

				foreach (DataRow row in table.Rows)
				{
					object[] objArray = row.ItemArray;
					for (int index = 0; index < objArray.Length; ++index)
					{
						if (IsCanceled)
							return table;
						if (objArray[index] == DBNull.Value)
							row[index] = "";
					}
					row.AcceptChanges();
				}
				return table;
			}
			catch (SqlException ex)
			{
				if (ex.Number == 2812)
					errors = "Stored procedure not found.\nUse the upgrade_script.sql script from the application directory.";
				else
				{
					DataLayer.ConnectionHelper.AddErrors(ex, 1);
					errors = DataLayer.ConnectionHelper.GetErrorsString();
				}
			}
			catch (Exception ex)
			{
				errors = ex.Message;
			}
			return new DataTable();
		}

		/// <summary>
		/// Each non-blank value is added by its own parameterized call, so an empty collection adds
		/// no filter of that name. Parameters are cleared afterwards so the report command, which
		/// is plain text, runs with none attached.
		/// </summary>
		private static void FillFilterValues(SqlCommand cmd, ICollection<string> values, string filterName)
		{
			foreach (string value in values)
			{
				if(!value.IsNullOrWhiteSpace())
				{
					cmd.CommandText = "exec dbo.AUDIT_prc_ReportingAddFilterValue @filterName, @filterValue";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@filterName", filterName);
					cmd.Parameters.AddWithValue("@filterValue", value);
					cmd.ExecuteNonQuery();
					cmd.Parameters.Clear();
				}
			}
		}
	}
}
