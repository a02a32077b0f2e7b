/*
 * Holds one column-level change from the audit log: the row's primary key, the column, its old and
 * new values, and a one-letter data type code.
 */
using System;
using System.Data;

namespace SelsaRen.Trigger.Core
{
	public class TransactionData
	{
		private string uID;
		private string primaryKey;
		private string column;
		private string oldValue;
		private string newValue;
		private bool isChecked;
		private char dataType;
		private string transactionUID;

		public TransactionData(DataRow dr)
		{
			uID = dr["AUDIT_LOG_DATA_ID"].ToString();
			// These four columns are cast straight to string, so they must hold text or be
			// null/DBNull. Null and DBNull become empty strings.
			primaryKey = this.IsNull(dr["PRIMARY_KEY"]) ? string.Empty : (string)dr["PRIMARY_KEY"];
			column = this.IsNull(dr["COL_NAME"]) ? string.Empty : (string)dr["COL_NAME"];
			oldValue = this.IsNull(dr["OLD_VALUE"]) ? string.Empty : (string)dr["OLD_VALUE"];
			newValue = this.IsNull(dr["NEW_VALUE"]) ? string.Empty : (string)dr["NEW_VALUE"];
			// DATA_TYPE is optional: a missing column or a null value gives 'A', otherwise the
			// first character of its text is kept. LoadTransaction discards items coded 'L'.
			if (dr.Table.Columns.Contains("DATA_TYPE"))
			{
				dataType = this.IsNull(dr["DATA_TYPE"]) ? 'A' : dr["DATA_TYPE"].ToString()[0];
			}
			else
			{
				dataType = 'A';
			}
		}

		public string Column
		{
			get { return column; }
			set { column = value; }
		}

		public char DataType
		{
			get { return dataType; }
		}

		public bool IsChecked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}

		public string NewValue
		{
			get { return newValue; }
			set { newValue = value; }
		}

		public string OldValue
		{
			get { return oldValue; }
			set { oldValue = value; }
		}

		public string PrimaryKey
		{
			get { return primaryKey; }
			set { primaryKey = value; }
		}

		public string TransactionUID
		{
			get { return transactionUID; }
			set { transactionUID = value; }
		}

		public string UID
		{
			get { return uID; }
			set { uID = value; }
		}

		private bool IsNull(object obj)
		{
			// Treats both a null reference and DBNull.Value as missing.
			if (obj == null || obj == DBNull.Value)
				return true;
			return false;
		}

	}
}
