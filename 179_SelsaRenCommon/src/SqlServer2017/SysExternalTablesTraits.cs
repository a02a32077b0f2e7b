/*
 * Constants for sys.external_tables: its bracketed full name, a negative ID, schema, name, type
 * code V, four table flags all false, and twenty-five column positions. The first twelve positions
 * match SysExtendedProceduresTraits name for name, and positions 13 to 25 carry columns of their
 * own.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.external_tables traits
	/// </summary>
	public static class SysExternalTablesTraits
	{
		/// <summary>
		/// FULL_NAME and ID are const, so C# copies their values into any assembly that reads them.
		/// After a change, code that uses them must be rebuilt to see the new value.
		/// </summary>
		public const string FULL_NAME = "[sys].[external_tables]";
		public const int ID = -559;
		public const string SCHEMA = "sys";
		public const string NAME = "external_tables";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Positions 1 to 12 (NAME through IS_SCHEMA_PUBLISHED) carry the same names and numbers as
		/// in SysExtendedProceduresTraits, so code shared between the two can use the same indexes
		/// for these columns.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const int MAX_COLUMN_ID_USED_COLUMN_ID = 13;
		public const int USES_ANSI_NULLS_COLUMN_ID = 14;
		/// <summary>
		/// DATA_SOURCE_ID and FILE_FORMAT_ID have the same names as column 1 of
		/// SysExternalDataSourcesTraits and SysExternalFileFormatsTraits, but here they sit at
		/// positions 15 and 16.
		/// </summary>
		public const int DATA_SOURCE_ID_COLUMN_ID = 15;
		public const int FILE_FORMAT_ID_COLUMN_ID = 16;
		public const int LOCATION_COLUMN_ID = 17;
		public const int REJECT_TYPE_COLUMN_ID = 18;
		public const int REJECT_VALUE_COLUMN_ID = 19;
		public const int REJECT_SAMPLE_VALUE_COLUMN_ID = 20;
		public const int DISTRIBUTION_TYPE_COLUMN_ID = 21;
		public const int DISTRIBUTION_DESC_COLUMN_ID = 22;
		public const int SHARDING_COL_ID_COLUMN_ID = 23;
		public const int REMOTE_SCHEMA_NAME_COLUMN_ID = 24;
		public const int REMOTE_OBJECT_NAME_COLUMN_ID = 25;
	}
}
