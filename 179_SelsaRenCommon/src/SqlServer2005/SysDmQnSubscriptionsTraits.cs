namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns information about the notifications subscriptions that are currently active on the SQL Server instance. Rows are removed whenever the subscription times out or when the query is run.
	/// </summary>
	public static class SysDmQnSubscriptionsTraits
	{
/// <summary>
/// Title: sys.dm_qn_subscriptions (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms152747.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_qn_subscriptions]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -948333171;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_qn_subscriptions"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// This column is the view's own "id" column. ID_COLUMN_ID refers to it, not to the class's
		/// object ID.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int SID_COLUMN_ID = 3;
		public const int OBJECT_ID_COLUMN_ID = 4;
		public const int CREATED_COLUMN_ID = 5;
		public const int TIMEOUT_COLUMN_ID = 6;
		/// <summary>
		/// This is the last of the 7 columns.
		/// </summary>
		public const int STATUS_COLUMN_ID = 7;
	} //class SysDmQnSubscriptionsTraits
} //namespace
