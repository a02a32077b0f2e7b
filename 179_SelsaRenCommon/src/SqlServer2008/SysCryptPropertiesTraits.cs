namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for crypt_properties table
	/// </summary>
	public static class SysCryptPropertiesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[crypt_properties]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -466;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"crypt_properties";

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
		/// CLASS column id
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;

		/// <summary>
		/// CLASS_DESC column id
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 2;

		/// <summary>
		/// MAJOR_ID column id
		/// </summary>
		public const int MAJOR_ID_COLUMN_ID = 3;

		/// <summary>
		/// THUMBPRINT column id
		/// </summary>
		public const int THUMBPRINT_COLUMN_ID = 4;

		/// <summary>
		/// CRYPT_TYPE column id
		/// </summary>
		public const int CRYPT_TYPE_COLUMN_ID = 5;

		/// <summary>
		/// CRYPT_TYPE_DESC column id
		/// </summary>
		public const int CRYPT_TYPE_DESC_COLUMN_ID = 6;

		/// <summary>
		/// CRYPT_PROPERTY column id
		/// </summary>
		public const int CRYPT_PROPERTY_COLUMN_ID = 7;
	}
}
