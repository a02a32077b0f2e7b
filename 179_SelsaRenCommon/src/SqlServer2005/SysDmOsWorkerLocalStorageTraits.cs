namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns one row per worker thread in the instance of Microsoft SQL Server.
	/// </summary>
	public static class SysDmOsWorkerLocalStorageTraits
	{
/// <summary>
/// Title: sys.dm_os_worker_local_storage (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms177668.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_worker_local_storage]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -362649280;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_worker_local_storage"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each column holds an address. The worker address at 1 is the value to join with the
		/// workers view, also at 1.
		/// </summary>
		public const int WORKER_ADDRESS_COLUMN_ID = 1;
		public const int COMP_EXEC_CTXT_ADDRESS_COLUMN_ID = 2;
		public const int EC_ADDRESS_COLUMN_ID = 3;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 4;
		public const int TASK_PROXY_ADDRESS_COLUMN_ID = 5;
		public const int MSQLXACT_ADDRESS_COLUMN_ID = 6;
		public const int SQL_PROF_ADDRESS_COLUMN_ID = 7;
		public const int STACK_CHECKER_ADDRESS_COLUMN_ID = 8;
		public const int HOST_TASK_ADDRESS_COLUMN_ID = 9;
		public const int SNI_ERROR_ADDRESS_COLUMN_ID = 10;
		public const int QUERYSCAN_ADDRESS_COLUMN_ID = 11;
		/// <summary>
		/// This is the last of the 12 columns.
		/// </summary>
		public const int DIAG_ADDRESS_COLUMN_ID = 12;
	} //class SysDmOsWorkerLocalStorageTraits
} //namespace
