/*
 * Describes sys.external_data_sources as constants: its bracketed name, a negative ID, type code
 * V, four table flags all false, and the positions of nine columns numbered 1 to 9.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.external_data_sources traits
	/// </summary>
	public static class SysExternalDataSourcesTraits
	{
		public const string FULL_NAME = "[sys].[external_data_sources]";
		public const int ID = -565;
		public const string SCHEMA = "sys";
		public const string NAME = "external_data_sources";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int DATA_SOURCE_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int LOCATION_COLUMN_ID = 3;
		/// <summary>
		/// Here TYPE_DESC comes before TYPE (4, then 5), which is the reverse of classes such as
		/// SysEventsTraits (2, then 3). Positions must therefore be read from each class rather
		/// than assumed.
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int TYPE_COLUMN_ID = 5;
		public const int RESOURCE_MANAGER_LOCATION_COLUMN_ID = 6;
		public const int CREDENTIAL_ID_COLUMN_ID = 7;
		public const int DATABASE_NAME_COLUMN_ID = 8;
		public const int SHARD_MAP_NAME_COLUMN_ID = 9;
	}
}
