namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_mirroring_endpoints table
	/// </summary>
	public static class SysDatabaseMirroringEndpointsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_mirroring_endpoints]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -235;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_mirroring_endpoints";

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
		/// ENDPOINT_ID column id
		/// </summary>
		public const int ENDPOINT_ID_COLUMN_ID = 2;

		/// <summary>
		/// PRINCIPAL_ID column id
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;

		/// <summary>
		/// PROTOCOL column id
		/// </summary>
		public const int PROTOCOL_COLUMN_ID = 4;

		/// <summary>
		/// PROTOCOL_DESC column id
		/// </summary>
		public const int PROTOCOL_DESC_COLUMN_ID = 5;

		/// <summary>
		/// TYPE column id
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;

		/// <summary>
		/// TYPE_DESC column id
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// STATE column id
		/// </summary>
		public const int STATE_COLUMN_ID = 8;

		/// <summary>
		/// STATE_DESC column id
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// IS_ADMIN_ENDPOINT column id
		/// </summary>
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;

		/// <summary>
		/// ROLE column id
		/// </summary>
		public const int ROLE_COLUMN_ID = 11;

		/// <summary>
		/// ROLE_DESC column id
		/// </summary>
		public const int ROLE_DESC_COLUMN_ID = 12;

		/// <summary>
		/// IS_ENCRYPTION_ENABLED column id
		/// </summary>
		public const int IS_ENCRYPTION_ENABLED_COLUMN_ID = 13;

		/// <summary>
		/// CONNECTION_AUTH column id
		/// </summary>
		public const int CONNECTION_AUTH_COLUMN_ID = 14;

		/// <summary>
		/// CONNECTION_AUTH_DESC column id
		/// </summary>
		public const int CONNECTION_AUTH_DESC_COLUMN_ID = 15;

		/// <summary>
		/// CERTIFICATE_ID column id
		/// </summary>
		public const int CERTIFICATE_ID_COLUMN_ID = 16;

		/// <summary>
		/// ENCRYPTION_ALGORITHM column id
		/// </summary>
		public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 17;

		/// <summary>
		/// ENCRYPTION_ALGORITHM_DESC column id
		/// </summary>
		public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 18;
	}
}
