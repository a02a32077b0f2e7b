namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for destination_data_spaces table
	/// </summary>
	public static class SysDestinationDataSpacesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[destination_data_spaces]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -439;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"destination_data_spaces";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// PARTITION_SCHEME_ID column id
		/// </summary>
		public const int PARTITION_SCHEME_ID_COLUMN_ID = 1;

		/// <summary>
		/// DESTINATION_ID column id
		/// </summary>
		public const int DESTINATION_ID_COLUMN_ID = 2;

		/// <summary>
		/// DATA_SPACE_ID column id
		/// </summary>
		public const int DATA_SPACE_ID_COLUMN_ID = 3;
	}
}
