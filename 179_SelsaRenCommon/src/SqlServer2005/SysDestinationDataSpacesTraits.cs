/*
 * Describes sys.destination_data_spaces with constants only, including ordinals 1 to 3 for its
 * partition scheme ID, destination ID and data space ID columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDestinationDataSpaces object.
	/// </summary>
	public static class SysDestinationDataSpacesTraits
	{
		/// <summary>
		/// Must read "[" + SCHEMA + "].[" + NAME + "]", which here gives
		/// [sys].[destination_data_spaces].
		/// </summary>
		public const string FULL_NAME = "[sys].[destination_data_spaces]";
		public const int ID = -439;
		public const string SCHEMA = "sys";
		public const string NAME = "destination_data_spaces";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int PARTITION_SCHEME_ID_COLUMN_ID = 1;
		public const int DESTINATION_ID_COLUMN_ID = 2;
		public const int DATA_SPACE_ID_COLUMN_ID = 3;
		#endregion Column trait constants
	}
}
