/*
 * Constants that name the catalog view [sys].[destination_data_spaces] and number its three
 * columns 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDestinationDataSpacesTraits
	{
		public const string FULL_NAME = "[sys].[destination_data_spaces]";
		public const int ID = -439;
		public const string SCHEMA = "sys";
		public const string NAME = "destination_data_spaces";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The three positions have no gaps. DATA_SPACE_ID is 3 here but 5 in
		/// SysDatabaseFilesTraits, which shows that positions belong to one view.
		/// </summary>
		public const int PARTITION_SCHEME_ID_COLUMN_ID = 1;
		public const int DESTINATION_ID_COLUMN_ID = 2;
		public const int DATA_SPACE_ID_COLUMN_ID = 3;
	}
}
