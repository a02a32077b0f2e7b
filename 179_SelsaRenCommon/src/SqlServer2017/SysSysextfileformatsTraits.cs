/*
 * Constants for [sys].[sysextfileformats]: ID 38, type "S", every flag true, and 1-based ordinals
 * for its eleven columns, from FILE_FORMAT_ID through DATA_COMPRESSION.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysextfileformatsTraits
	{
		/// <summary>
		/// FULL_NAME repeats SCHEMA and NAME inside brackets, but it is a separate literal. All
		/// three must be kept in step by hand.
		/// </summary>
		public const string FULL_NAME = "[sys].[sysextfileformats]";
		public const int ID = 38;
		public const string SCHEMA = "sys";
		public const string NAME = "sysextfileformats";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int FILE_FORMAT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int FORMAT_TYPE_COLUMN_ID = 3;
		public const int FIELD_TERMINATOR_COLUMN_ID = 4;
		public const int STRING_DELIMITER_COLUMN_ID = 5;
		public const int DATE_FORMAT_COLUMN_ID = 6;
		public const int USE_TYPE_DEFAULT_COLUMN_ID = 7;
		public const int SERDE_METHOD_COLUMN_ID = 8;
		public const int ROW_TERMINATOR_COLUMN_ID = 9;
		public const int ENCODING_COLUMN_ID = 10;
		public const int DATA_COMPRESSION_COLUMN_ID = 11;
	}
}
