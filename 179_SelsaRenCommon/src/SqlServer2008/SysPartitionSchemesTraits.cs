/*
 * Holds compile-time constants for the sys.partition_schemes view: names, an object id, the type
 * code "V", four false flags and ids for six columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.partition_schemes
	/// This metadata describes the sys.partition_schemes TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysPartitionSchemesTraits
	{
		/// <summary>
		/// FULL_NAME must agree with SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[partition_schemes]";
		public const int ID = -438;

		public const string SCHEMA = "sys";
		public const string NAME = "partition_schemes";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids are 1-based. FUNCTION_ID_COLUMN_ID 6 is zero-based ordinal 5, while the same name is
		/// 1 in SysPartitionParametersTraits, so ids are only valid for their own view.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int DATA_SPACE_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int IS_DEFAULT_COLUMN_ID = 5;
		public const int FUNCTION_ID_COLUMN_ID = 6;
	}
}
