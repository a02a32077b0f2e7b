
/*
 * Provides the name, ID, schema, type code "V", four false flags and six column IDs (1 to 6) of
 * the sys.extended_properties view as compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysExtendedPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[extended_properties]";
		public const int ID = -449;
		public const string SCHEMA = "sys";
		public const string NAME = "extended_properties";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		/// <summary>
		/// Column IDs are 1-based, so a zero-based ordinal is the ID minus one: CLASS at 1 is
		/// ordinal 0 and VALUE at 6 is ordinal 5.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;

		public const int CLASS_DESC_COLUMN_ID = 2;

		public const int MAJOR_ID_COLUMN_ID = 3;

		public const int MINOR_ID_COLUMN_ID = 4;

		public const int NAME_COLUMN_ID = 5;

		public const int VALUE_COLUMN_ID = 6;

	}
}
