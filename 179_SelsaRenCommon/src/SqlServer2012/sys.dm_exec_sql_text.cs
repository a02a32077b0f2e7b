/*
 * Holds constant metadata for sys.dm_exec_sql_text. Its type code "IF" marks an inline
 * table-valued function in SQL Server's object type codes, not a view. It also lists five column
 * positions, from DBID at 1 to TEXT at 5.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_exec_sql_text
	/// </summary>
	public static class SysDmExecSqlTextTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_sql_text]";

		public const int ID = -245973352;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_sql_text";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		public const int DBID_COLUMN_ID = 1;
		public const int OBJECTID_COLUMN_ID = 2;
		public const int NUMBER_COLUMN_ID = 3;
		public const int ENCRYPTED_COLUMN_ID = 4;
		public const int TEXT_COLUMN_ID = 5;

		#endregion
	}
}
