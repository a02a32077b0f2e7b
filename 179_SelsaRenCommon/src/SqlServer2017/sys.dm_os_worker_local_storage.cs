/*
 * Holds compile-time constants for the sys.dm_os_worker_local_storage view: its bracketed full
 * name, a negative object id, schema and name, the view type code "V", four false kind flags and
 * the ordinals of its eighteen address columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmOsWorkerLocalStorageTraits
	{
		public const string FULL_NAME = "[sys].[dm_os_worker_local_storage]";
		/// <summary>
		/// Because this is a const, callers embed the number when they compile, so changing it
		/// needs those callers rebuilt.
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
		/// Ordinals run 1 to 18 contiguously in declaration order; each column constant ends in
		/// ADDRESS_COLUMN_ID.
		/// </summary>
		public const int WORKER_ADDRESS_COLUMN_ID = 1;
		public const int COMP_EXEC_CTXT_ADDRESS_COLUMN_ID = 2;
		public const int EC_ADDRESS_COLUMN_ID = 3;
		public const int BROKER_ADDRESS_COLUMN_ID = 4;
		public const int TASK_PROXY_ADDRESS_COLUMN_ID = 5;
		public const int MSQLXACT_ADDRESS_COLUMN_ID = 6;
		public const int SQL_PROF_ADDRESS_COLUMN_ID = 7;
		public const int STACK_CHECKER_ADDRESS_COLUMN_ID = 8;
		public const int HOST_TASK_ADDRESS_COLUMN_ID = 9;
		public const int SNI_ERROR_ADDRESS_COLUMN_ID = 10;
		public const int QUERYSCAN_ADDRESS_COLUMN_ID = 11;
		public const int DIAG_ADDRESS_COLUMN_ID = 12;
		public const int QUERY_DRIVER_ADDRESS_COLUMN_ID = 13;
		public const int FEDERATEDXACT_ADDRESS_COLUMN_ID = 14;
		public const int FILESTREAM_ADDRESS_COLUMN_ID = 15;
		public const int QE_CC_ADDRESS_COLUMN_ID = 16;
		public const int XTP_ADDRESS_COLUMN_ID = 17;
		public const int GQ_ADDRESS_COLUMN_ID = 18;
	}
}
