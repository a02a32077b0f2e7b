/*
 * Names the sys.column_type_usages view and gives the ordinals of its three columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysColumnTypeUsagesTraits
	{
		public const string FULL_NAME = "[sys].[column_type_usages]";
		public const int ID = -479;
		public const string SCHEMA = "sys";
		public const string NAME = "column_type_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// OBJECT_ID, COLUMN_ID and USER_TYPE_ID take 1, 2 and 3. COLUMN_ID_COLUMN_ID is the
		/// ordinal of the column_id column.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int COLUMN_ID_COLUMN_ID = 2;
		public const int USER_TYPE_ID_COLUMN_ID = 3;
	} // class SysColumnTypeUsagesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
