/*
 * Holds compile-time constants for the sys.remote_data_archive_databases view: name parts, type
 * code, four false kind flags and column ordinals 1 through 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRemoteDataArchiveDatabasesTraits
	{
		public const string FULL_NAME = "[sys].[remote_data_archive_databases]";
		public const int ID = -567;
		public const string SCHEMA = "sys";
		public const string NAME = "remote_data_archive_databases";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		/// <summary>
		/// SysRemoteDataArchiveTablesTraits has the same-named column at ordinal 2.
		/// </summary>
		public const int REMOTE_DATABASE_ID_COLUMN_ID = 1;
		public const int REMOTE_DATABASE_NAME_COLUMN_ID = 2;
		public const int DATA_SOURCE_ID_COLUMN_ID = 3;
		public const int FEDERATED_SERVICE_ACCOUNT_COLUMN_ID = 4;
	}
}
