/*
 * Constants for sys.extended_properties: its qualified name, a negative ID, schema, name, type
 * code V, four table flags all false, and column positions 1 through 6 in declared order.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.extended_properties traits
	/// </summary>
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
		/// Positions start at 1, not 0, so VALUE is the sixth and last column.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;
		public const int CLASS_DESC_COLUMN_ID = 2;
		public const int MAJOR_ID_COLUMN_ID = 3;
		public const int MINOR_ID_COLUMN_ID = 4;
		public const int NAME_COLUMN_ID = 5;
		public const int VALUE_COLUMN_ID = 6;
	}
}
