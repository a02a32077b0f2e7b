/*
 * Describes the system view [sys].[dm_xe_map_values] as constants: its bracketed full name,
 * schema, name, object id, type code, kind flags and four 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysDmXeMapValuesTraits
	{
		public const string FULL_NAME = "[sys].[dm_xe_map_values]";
		public const int ID = -917034300;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_map_values";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Starts the ordinal run that MAP_VALUE ends at 4.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_PACKAGE_GUID_COLUMN_ID = 2;
		public const int MAP_KEY_COLUMN_ID = 3;
		public const int MAP_VALUE_COLUMN_ID = 4;
	}
	#endregion
}
