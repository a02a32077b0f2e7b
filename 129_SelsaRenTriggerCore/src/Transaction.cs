/*
 * Holds one audited transaction read from an audit log data row, along with the column-level
 * TransactionData items that belong to it. Transactions.LoadTransaction builds these and fills
 * Data. Transactions.AddUndoItems then reads IsChecked and Action to choose which items to queue
 * for undo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace SelsaRen.Trigger.Core
{
	public class Transaction
	{
		
		string m_id = "0";
		string m_table = string.Empty;
		string m_schema = string.Empty;
		string m_action = string.Empty;
		string m_appName =  string.Empty;
		string m_hostName = string.Empty;
		List<TransactionData> m_data = new List<TransactionData>();
		string m_modifiedBy = string.Empty;
		string m_rowsAffected = string.Empty;
		DateTime m_modifiedDate;
		bool m_isChecked = false;

		/// <summary>
		/// Every column is read through ToString, so a DBNull value becomes an empty string rather
		/// than an error. The row must still contain each named column.
		/// </summary>
		public Transaction(DataRow dr)
		{
			m_action = dr["ACTION_NAME"].ToString();
			m_id = dr["AUDIT_LOG_TRANSACTION_ID"].ToString();
			m_hostName = dr["HOST_NAME"].ToString();
			m_appName = dr["APP_NAME"].ToString();
			m_table = dr["TABLE_NAME"].ToString();
			m_schema = dr["TABLE_SCHEMA"].ToString();
			m_modifiedBy = dr["MODIFIED_BY"].ToString();
			m_rowsAffected = dr["AFFECTED_ROWS"].ToString();
			m_modifiedDate = DateTime.MinValue;
			// If the text does not parse, TryParse leaves DateTime.MinValue in the field.
			DateTime.TryParse(dr["MODIFIED_DATE"].ToString(), out m_modifiedDate);
		}

		public string Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public string AppName
		{
			get { return m_appName; }
			set { m_appName = value; }
		}

		public ICollection<TransactionData> Data
		{
			// The live list is returned, so callers such as LoadTransaction add items directly to
			// it.
			get { return m_data; }
		}

		public string HostName
		{
			get { return m_hostName; }
			set { m_hostName = value; }
		}

		public string Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public bool IsChecked
		{
			get { return m_isChecked; }
			set { m_isChecked = value; }
		}

		public int IsCheckedImage
		{
			get
			{
				return (IsChecked) ? 1 : 2;
			}
		}

		public string ModifiedBy
		{
			get { return m_modifiedBy; }
			set { m_modifiedBy = value; }
		}

		public DateTime ModifiedDate
		{
			get { return m_modifiedDate; }
			set { m_modifiedDate = value; }
		}

		public string RowsAffected
		{
			get { return m_rowsAffected; }
			set { m_rowsAffected = value; }
		}

		public string Schema
		{
			get { return m_schema; }
			set { m_schema = value; }
		}

		public string Table
		{
			get { return m_table; }
			set { m_table = value; }
		}
	}
}
