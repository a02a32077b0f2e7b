namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_mirroring_witnesses table
	/// </summary>
	public static class SysDatabaseMirroringWitnessesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_mirroring_witnesses]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -214;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_mirroring_witnesses";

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
		/// DATABASE_NAME column id
		/// </summary>
		public const int DATABASE_NAME_COLUMN_ID = 1;

		/// <summary>
		/// PRINCIPAL_SERVER_NAME column id
		/// </summary>
		public const int PRINCIPAL_SERVER_NAME_COLUMN_ID = 2;

		/// <summary>
		/// MIRROR_SERVER_NAME column id
		/// </summary>
		public const int MIRROR_SERVER_NAME_COLUMN_ID = 3;

		/// <summary>
		/// SAFETY_LEVEL column id
		/// </summary>
		public const int SAFETY_LEVEL_COLUMN_ID = 4;

		/// <summary>
		/// SAFETY_LEVEL_DESC column id
		/// </summary>
		public const int SAFETY_LEVEL_DESC_COLUMN_ID = 5;

		/// <summary>
		/// SAFETY_SEQUENCE_NUMBER column id
		/// </summary>
		public const int SAFETY_SEQUENCE_NUMBER_COLUMN_ID = 6;

		/// <summary>
		/// ROLE_SEQUENCE_NUMBER column id
		/// </summary>
		public const int ROLE_SEQUENCE_NUMBER_COLUMN_ID = 7;

		/// <summary>
		/// MIRRORING_GUID column id
		/// </summary>
		public const int MIRRORING_GUID_COLUMN_ID = 8;

		/// <summary>
		/// FAMILY_GUID column id
		/// </summary>
		public const int FAMILY_GUID_COLUMN_ID = 9;

		/// <summary>
		/// IS_SUSPENDED column id
		/// </summary>
		public const int IS_SUSPENDED_COLUMN_ID = 10;

		/// <summary>
		/// IS_SUSPENDED_SEQUENCE_NUMBER column id
		/// </summary>
		public const int IS_SUSPENDED_SEQUENCE_NUMBER_COLUMN_ID = 11;

		/// <summary>
		/// PARTNER_SYNC_STATE column id
		/// </summary>
		public const int PARTNER_SYNC_STATE_COLUMN_ID = 12;

		/// <summary>
		/// PARTNER_SYNC_STATE_DESC column id
		/// </summary>
		public const int PARTNER_SYNC_STATE_DESC_COLUMN_ID = 13;
	}
}
