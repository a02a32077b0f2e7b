namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for credentials table
	/// </summary>
	public static class SysCredentialsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[credentials]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -240;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"credentials";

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
		/// CREDENTIAL_ID column id
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 1;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// CREDENTIAL_IDENTITY column id
		/// </summary>
		public const int CREDENTIAL_IDENTITY_COLUMN_ID = 3;

		/// <summary>
		/// CREATE_DATE column id
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 4;

		/// <summary>
		/// MODIFY_DATE column id
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 5;

		/// <summary>
		/// TARGET_TYPE column id
		/// </summary>
		public const int TARGET_TYPE_COLUMN_ID = 6;

		/// <summary>
		/// TARGET_ID column id
		/// </summary>
		public const int TARGET_ID_COLUMN_ID = 7;
	}
}
