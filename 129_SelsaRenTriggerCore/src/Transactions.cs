/*
 * Loads audited transactions into this list, grouping data rows under their transaction, and sends
 * checked items to stored procedures that queue, commit or roll back an undo. Caller-set filter
 * collections and the date range are written into embedded SQL scripts. GetTransactions runs the
 * query between start and end scripts, and LoadTransaction turns its rows into objects. The static
 * members get a connection from DataLayer. When none is available, they return false, an empty
 * table, or true in the case of CheckLock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
	public class Transactions : List<Transaction>
	{
		ICollection<string> tableName = new List<string>();
		ICollection<string> modifiedBy = new List<string>();
		ICollection<string> hostName = new List<string>();
		ICollection<string> appName = new List<string>();
		ICollection<string> action = new List<string>();
		string fromDate, toDate;
		ICollection<string> actions = new List<string>();

		public Transactions()
		{
			ClearFilters();
		}

		/// <summary>
		/// Each access runs a fresh DISTINCT query over AUDIT_LOG_TRANSACTIONS; nothing is cached.
		/// </summary>
		public static ArrayList Applications
		{
			get { return GetDistinctValues("APP_NAME"); }
		}

		public static ArrayList Hosts
		{
			get { return GetDistinctValues("HOST_NAME"); }
		}

		public static ArrayList UserList
		{
			get { return GetDistinctValues("MODIFIED_BY"); }
		}

		public ICollection<string> Action
		{
			get { return action; }
			set { action = value; }
		}

		public ICollection<string> AppName
		{
			get { return appName; }
			set { appName = value; }
		}

		public string FromDate
		{
			get { return fromDate; }
			set { fromDate = value; }
		}

		public ICollection<string> HostName
		{
			get
			{
				return hostName;
			}
			set
			{
				hostName = value;
			}
		}

		public ICollection<string> ModifiedBy
		{
			get { return modifiedBy; }
			set { modifiedBy = value; }
		}

		public ICollection<string> TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		public string ToDate
		{
			get { return toDate; }
			set { toDate = value; }
		}

		/// <summary>
		/// A null argument leaves that parameter out of the procedure call. The result of
		/// ExecuteNonQueryWithErrors is not checked, so true only means a connection was obtained.
		/// </summary>
		public static bool AddAuditUndoItem(object AuditLogTransactionId, object AuditLogDataId)
		{
			DataLayer.ClearErrors();
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
				return false;

			SqlCommand cmd = conn.CreateCommand();
			cmd.CommandText = "[dbo].[AUDIT_prc_AddAuditUndoItem]";
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandTimeout = CoreOptions.ConnectionTimeout;

			if (AuditLogTransactionId != null)
				cmd.Parameters.AddWithValue("@AUDIT_LOG_TRANSACTION_ID", AuditLogTransactionId);
			if (AuditLogDataId != null)
				cmd.Parameters.AddWithValue("@AUDIT_LOG_DATA_ID", AuditLogDataId);

			DataLayer.ExecuteNonQueryWithErrors(cmd, 0);
			return true;
		}

		/// <summary>
		/// Fills the ref arguments from the first result row, if any. With no rows they keep the
		/// caller's values and the method still returns true. A SqlException is recorded and gives
		/// false.
		/// </summary>
		public static bool CheckAuditUndo(ref string LastBackupUser, ref DateTime LastBackupDate)
		{
			DataLayer.ClearErrors();
			DataTable dt;
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
			{
				return false;
			}
			try
			{
				dt = new DataTable();
				// The timeout here is a fixed 7200 seconds, not CoreOptions.ConnectionTimeout.
				SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("[dbo].[AUDIT_prc_CheckAuditUndo]", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout=7200 });
				da.Fill(dt);
				if (dt.Rows.Count > 0)
				{
					LastBackupUser = (string)dt.Rows[0]["user_name"];
					LastBackupDate = (DateTime)dt.Rows[0]["backup_finish_date"];
				}

				return true;
			}
			catch (SqlException sex)
			{
				DataLayer.ConnectionHelper.AddErrors(sex, 1);
				return false;

			}
		}

		/// <summary>
		/// Reads the first cell of the CheckLock.sql result, where 1 means locked. A missing
		/// connection or a SqlException also returns true, so an unknown state reads as locked.
		/// </summary>
		public static bool CheckLock()
		{
			DataLayer.ClearErrors();
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
			{
				return true;
			}
			try
			{
				DataTable dt = new DataTable();
				string script = CommonFunction.GetEmbeddedResourceString(Assembly.GetExecutingAssembly(), "SelsaRen.Trigger.Core.SQL.CheckLock.sql");
				SqlDataAdapter da = new SqlDataAdapter(script, conn);
				da.Fill(dt);
				if ((int)dt.Rows[0][0] == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (SqlException sex)
			{
				DataLayer.ConnectionHelper.AddErrors(sex, 0);
				return true;
			}
		}

		/// <summary>
		/// Returns false only without a connection, and true otherwise whatever the procedure did;
		/// RollbackUndo follows the same pattern.
		/// </summary>
		public static bool CommitUndo(bool Ignore266Error)
		{
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
				return false;
			SqlCommand cmd = new SqlCommand("[dbo].[AUDIT_prc_CommitUndo]", conn);
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandTimeout = CoreOptions.ConnectionTimeout;
			DataLayer.ClearErrors();
			DataLayer.ExecuteNonQueryWithErrors(cmd, 0);
			return true;

		}

		public static bool RollbackUndo(bool Ignore266Error)
		{
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
				return false;
			SqlCommand cmd = new SqlCommand("[dbo].[AUDIT_prc_RollbackUndo]", conn);
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandTimeout = CoreOptions.ConnectionTimeout;
			DataLayer.ClearErrors();
			DataLayer.ExecuteNonQueryWithErrors(cmd, 0);
			return true;
		}

		/// <summary>
		/// The create procedure must run before the get procedure reads the report. Any failure
		/// returns whatever rows were filled, possibly none.
		/// </summary>
		public static DataTable UndoReport()
		{
			DataTable dt = new DataTable();

			DataLayer.ClearErrors();
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
			{
				return dt;
			}

			SqlCommand cmd = new SqlCommand("[dbo].[AUDIT_prc_CreateAuditUndoReport]", conn);
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.CommandTimeout = CoreOptions.ConnectionTimeout;
			DataLayer.ClearErrors();
			DataLayer.ExecuteNonQueryWithErrors(cmd, 0);

			try
			{
				SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("[dbo].[AUDIT_prc_GetAuditUndoReport]", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = CoreOptions.ConnectionTimeout });
				da.Fill(dt);
				return dt;
			}
			catch (SqlException sex)
			{
				DataLayer.ConnectionHelper.AddErrors(sex, 1);
				return dt;
			}
		}

		/// <summary>
		/// For a checked transaction whose action is not "update" (case ignored), every data item
		/// is queued. For an update, only items with their own IsChecked set are queued. Stops with
		/// false at the first item that cannot be queued.
		/// </summary>
		public bool AddUndoItems()
		{
			foreach (Transaction trans in this)
			{
				if (trans.IsChecked)
				{
					if (trans.Action.ToLower() != "update")
					{
						foreach (TransactionData trdata in trans.Data)
						{
							if (!AddAuditUndoItem(trans.Id, trdata.UID))
							{
								return false;
							}
						}
					}
					else
					{
						foreach (TransactionData trdata in trans.Data)
						{
							if (trdata.IsChecked)
							{
								if (!AddAuditUndoItem(trans.Id, trdata.UID))
								{
									return false;
								}
							}
						}


					}
				}
			}
			return true;
		}

		public void ClearFilters()
		{
			tableName.Clear();
			modifiedBy.Clear();
			hostName.Clear();
			appName.Clear();
			action.Clear();
		}

		public DataView GetTransactions()
		{
			DataTable dt = new DataTable();
			DataLayer.ClearErrors();
			SqlConnection conn = DataLayer.ConnectionHelper.GetSafeConnection();
			if (conn == null)
			{
				return dt.DefaultView;
			}
			string script = CommonFunction.GetEmbeddedResourceString(Assembly.GetExecutingAssembly(), "SelsaRen.Trigger.Core.SQL.TransactionStart.sql");

			// If the start script throws, the end script runs first and the start is retried; a
			// second failure is ignored.
			try
			{
				DataLayer.ExecuteNonQueryWithErrors(script, 0, false);
			}
			catch
			{
				try
				{
					DataLayer.ExecuteNonQueryWithErrors(CommonFunction.GetEmbeddedResourceString(Assembly.GetExecutingAssembly(), "SelsaRen.Trigger.Core.SQL.TransactionEnd.sql"), 0, false);
					DataLayer.ExecuteNonQueryWithErrors(script, 0, false);
				}
				catch
				{ }
			}

			try
			{
				script = CommonFunction.GetEmbeddedResourceString(Assembly.GetExecutingAssembly(), "SelsaRen.Trigger.Core.SQL.Transaction.sql");
				StringBuilder builder = new StringBuilder();
				// Each filter value becomes an INSERT into ##UndoFilter keyed by a column name,
				// placed at the script's --FILTER_VALUES-- marker. An empty collection adds
				// nothing.
				builder.Append(GetFilter("USER_NAME", ModifiedBy));
				builder.Append(GetFilter("TABLE_NAME", TableName));
				builder.Append(GetFilter("APP_NAME", AppName));
				builder.Append(GetFilter("ACTION_ID", this.Action));
				builder.Append(GetFilter("HOST_NAME", HostName));
				script = script.Replace("--FILTER_VALUES--", builder.ToString());
				script = script.Replace("@ModifedLogic", this.BuildMofifiedQuery());
				SqlDataAdapter da = new SqlDataAdapter(script, conn);
				da.Fill(dt);
			}
			catch (SqlException sex)
			{
				DataLayer.ConnectionHelper.AddErrors(sex, 1);
			}


			// The end script runs even when the query failed, and its errors are swallowed.
			script = CommonFunction.GetEmbeddedResourceString(Assembly.GetExecutingAssembly(), "SelsaRen.Trigger.Core.SQL.TransactionEnd.sql");
			try
			{
				DataLayer.ExecuteNonQueryWithErrors(script, 0, false);
			}
			catch { }

			return dt.DefaultView;
		}

		/// <summary>
		/// Groups view rows by AUDIT_LOG_TRANSACTION_ID. The first row for an id builds the
		/// Transaction, and each row with a data id adds a TransactionData unless its type is 'L'.
		/// The list is then replaced by transactions holding at least one item, in Hashtable key
		/// order rather than row order.
		/// </summary>
		public void LoadTransaction()
		{
			DataView dv = GetTransactions();
			Hashtable transactionHash = new Hashtable();
			foreach (DataRowView drv in dv)
			{
				string id = drv["AUDIT_LOG_TRANSACTION_ID"].ToString();
				Transaction thisTransaction = (Transaction)transactionHash[id];
				if (thisTransaction == null)
				{
					thisTransaction = new Transaction(drv.Row);
					transactionHash[id] = thisTransaction;
				}
				if (drv["AUDIT_LOG_DATA_ID"] != DBNull.Value)
				{
					TransactionData data = new TransactionData(drv.Row);
					if (data.DataType != 'L')
					{
						thisTransaction.Data.Add(data);
					}
				}

			}
			this.Clear();
			foreach (string id in transactionHash.Keys)
			{
				Transaction t = (Transaction)transactionHash[id];
				if (t.Data.Count > 0)
				{
					this.Add(t);
				}
			}
		}

		private static ArrayList GetDistinctValues(string ColumnName)
		{
			DataTable dt = DataLayer.ExecuteQuery("SELECT DISTINCT " + ColumnName + " AS VALUE" +
								" FROM AUDIT_LOG_TRANSACTIONS" +
								" ORDER BY " + ColumnName);
			ArrayList al = new ArrayList();
			foreach (DataRow dr in dt.Rows)
			{
				al.Add(dr["Value"]);
			}
			return al;
		}

		/// <summary>
		/// With a date-only ToDate, the "+ 1" makes the whole of that day fall below the bound:
		/// ToDate X gives " AND  MODIFIED_DATE &lt; (cast('X' as datetime) + 1)". FromDate gives an
		/// inclusive lower bound, and quotes are doubled, so a'b becomes a''b.
		/// </summary>
		private string BuildMofifiedQuery()
		{
			string query = string.Empty;
			if (System.StringHelper.HasLength(this.ToDate))
			{
				query = string.Format("{0} AND  MODIFIED_DATE < (cast('{1}' as datetime) + 1)", query, this.ToDate.Replace("'", "''"));
			}
			if (System.StringHelper.HasLength(this.FromDate))
			{
				query = string.Format("{0} AND  MODIFIED_DATE >= '{1}'", query, this.FromDate.Replace("'", "''"));
			}
			return query;
		}

		/// <summary>
		/// For key TABLE_NAME and values A and B, returns two lines inserting ('TABLE_NAME','A')
		/// and ('TABLE_NAME','B').
		/// </summary>
		private string GetFilter(string key, ICollection<string> values)
		{
			StringBuilder builder = new StringBuilder();
			foreach (string value in values)
			{
				builder.AppendFormat("insert into ##UndoFilter([index], [value]) values('{0}', '{1}')\n", key.Replace("'", "''"), value.Replace("'", "''"));
			}
			return builder.ToString();
		}
	}
}
