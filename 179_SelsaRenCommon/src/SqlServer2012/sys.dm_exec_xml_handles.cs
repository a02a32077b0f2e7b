/*
 * Holds constant metadata for sys.dm_exec_xml_handles, type code "IF", and the one-based positions
 * of its 12 columns, from SESSION_ID at 1 to ROW_COUNT at 12.
 */
namespace SelsaRen.Common.SqlServer2012
{
	/// <summary>
	/// Common metadata for entities within sys.dm_exec_xml_handles
	/// </summary>
	public static class SysDmExecXmlHandlesTraits
	{
		public const string FULL_NAME = "[sys].[dm_exec_xml_handles]";

		public const int ID = -803153672;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_exec_xml_handles";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns

		/// <summary>
		/// SESSION_ID, SQL_HANDLE and the two statement offsets share names with constants in
		/// SysDmExecRequestsTraits. Here they sit at 1, 4, 5 and 6, but there they sit at 1, 6, 7
		/// and 8.
		/// </summary>
		public const int SESSION_ID_COLUMN_ID = 1;
		public const int DOCUMENT_ID_COLUMN_ID = 2;
		public const int NAMESPACE_DOCUMENT_ID_COLUMN_ID = 3;
		public const int SQL_HANDLE_COLUMN_ID = 4;
		public const int STATEMENT_START_OFFSET_COLUMN_ID = 5;
		public const int STATEMENT_END_OFFSET_COLUMN_ID = 6;
		public const int CREATION_TIME_COLUMN_ID = 7;
		public const int ORIGINAL_DOCUMENT_SIZE_BYTES_COLUMN_ID = 8;
		public const int ORIGINAL_NAMESPACE_DOCUMENT_SIZE_BYTES_COLUMN_ID = 9;
		public const int NUM_OPENXML_CALLS_COLUMN_ID = 10;
		public const int DORMANT_DURATION_MS_COLUMN_ID = 11;
		public const int ROW_COUNT_COLUMN_ID = 12;

		#endregion
	}
}
