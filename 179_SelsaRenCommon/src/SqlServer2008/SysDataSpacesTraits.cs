namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for data_spaces table
	/// </summary>
	public static class SysDataSpacesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[data_spaces]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -436;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"data_spaces";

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
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		/// <summary>
		/// DATA_SPACE_ID column id
		/// </summary>
		public const int DATA_SPACE_ID_COLUMN_ID = 2;

		/// <summary>
		/// TYPE column id
		/// </summary>
		public const int TYPE_COLUMN_ID = 3;

		/// <summary>
		/// TYPE_DESC column id
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 4;

		/// <summary>
		/// IS_DEFAULT column id
		/// </summary>
		public const int IS_DEFAULT_COLUMN_ID = 5;
	}
}
