namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for cryptographic_providers table
	/// </summary>
	public static class SysCryptographicProvidersTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[cryptographic_providers]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -255;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"cryptographic_providers";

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
		/// PROVIDER_ID column id
		/// </summary>
		public const int PROVIDER_ID_COLUMN_ID = 1;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// GUID column id
		/// </summary>
		public const int GUID_COLUMN_ID = 3;

		/// <summary>
		/// VERSION column id
		/// </summary>
		public const int VERSION_COLUMN_ID = 4;

		/// <summary>
		/// DLL_PATH column id
		/// </summary>
		public const int DLL_PATH_COLUMN_ID = 5;

		/// <summary>
		/// IS_ENABLED column id
		/// </summary>
		public const int IS_ENABLED_COLUMN_ID = 6;
	}
}
