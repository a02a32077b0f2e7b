/*
 * Constants for the sys.data_spaces view and the 1-based ordinals of its six columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysDataSpacesTraits
	{
		public const string FULL_NAME = "[sys].[data_spaces]";
		public const int ID = -436;
		public const string SCHEMA = "sys";
		public const string NAME = "data_spaces";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// NAME leads at 1 and DATA_SPACE_ID follows at 2. TYPE and TYPE_DESC form a pair at 3 and
		/// 4.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int DATA_SPACE_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int IS_DEFAULT_COLUMN_ID = 5;
		public const int IS_SYSTEM_COLUMN_ID = 6;
	} // class SysDataSpacesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
