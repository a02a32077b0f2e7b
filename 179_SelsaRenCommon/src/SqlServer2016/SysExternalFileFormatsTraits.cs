/*
 * Describes the system view [sys].[external_file_formats] as constants: bracketed full name,
 * schema, name, object id, type code, kind flags and eleven column ordinals from 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysExternalFileFormatsTraits
	{
		public const string FULL_NAME = "[sys].[external_file_formats]";
		public const int ID = -566;
		public const string SCHEMA = "sys";
		public const string NAME = "external_file_formats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// FILE_FORMAT_ID holds ordinal 1 here but 16 in SysExternalTablesTraits, so the same
		/// column name maps to different ordinals in different views.
		/// </summary>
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
	#endregion
}
