namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_mirroring table
	/// </summary>
	public static class SysDatabaseMirroringTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_mirroring]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -241;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_mirroring";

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
		/// DATABASE_ID column id
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;

		/// <summary>
		/// MIRRORING_GUID column id
		/// </summary>
		public const int MIRRORING_GUID_COLUMN_ID = 2;

		/// <summary>
		/// MIRRORING_STATE column id
		/// </summary>
		public const int MIRRORING_STATE_COLUMN_ID = 3;

		/// <summary>
		/// MIRRORING_STATE_DESC column id
		/// </summary>
		public const int MIRRORING_STATE_DESC_COLUMN_ID = 4;

		/// <summary>
		/// MIRRORING_ROLE column id
		/// </summary>
		public const int MIRRORING_ROLE_COLUMN_ID = 5;

		/// <summary>
		/// MIRRORING_ROLE_DESC column id
		/// </summary>
		public const int MIRRORING_ROLE_DESC_COLUMN_ID = 6;

		/// <summary>
		/// MIRRORING_ROLE_SEQUENCE column id
		/// </summary>
		public const int MIRRORING_ROLE_SEQUENCE_COLUMN_ID = 7;

		/// <summary>
		/// MIRRORING_SAFETY_LEVEL column id
		/// </summary>
		public const int MIRRORING_SAFETY_LEVEL_COLUMN_ID = 8;

		/// <summary>
		/// MIRRORING_SAFETY_LEVEL_DESC column id
		/// </summary>
		public const int MIRRORING_SAFETY_LEVEL_DESC_COLUMN_ID = 9;

		/// <summary>
		/// MIRRORING_SAFETY_SEQUENCE column id
		/// </summary>
		public const int MIRRORING_SAFETY_SEQUENCE_COLUMN_ID = 10;

		/// <summary>
		/// MIRRORING_PARTNER_NAME column id
		/// </summary>
		public const int MIRRORING_PARTNER_NAME_COLUMN_ID = 11;

		/// <summary>
		/// MIRRORING_PARTNER_INSTANCE column id
		/// </summary>
		public const int MIRRORING_PARTNER_INSTANCE_COLUMN_ID = 12;

		/// <summary>
		/// MIRRORING_WITNESS_NAME column id
		/// </summary>
		public const int MIRRORING_WITNESS_NAME_COLUMN_ID = 13;

		/// <summary>
		/// MIRRORING_WITNESS_STATE column id
		/// </summary>
		public const int MIRRORING_WITNESS_STATE_COLUMN_ID = 14;

		/// <summary>
		/// MIRRORING_WITNESS_STATE_DESC column id
		/// </summary>
		public const int MIRRORING_WITNESS_STATE_DESC_COLUMN_ID = 15;

		/// <summary>
		/// MIRRORING_FAILOVER_LSN column id
		/// </summary>
		public const int MIRRORING_FAILOVER_LSN_COLUMN_ID = 16;

		/// <summary>
		/// MIRRORING_CONNECTION_TIMEOUT column id
		/// </summary>
		public const int MIRRORING_CONNECTION_TIMEOUT_COLUMN_ID = 17;

		/// <summary>
		/// MIRRORING_REDO_QUEUE column id
		/// </summary>
		public const int MIRRORING_REDO_QUEUE_COLUMN_ID = 18;

		/// <summary>
		/// MIRRORING_REDO_QUEUE_TYPE column id
		/// </summary>
		public const int MIRRORING_REDO_QUEUE_TYPE_COLUMN_ID = 19;

		/// <summary>
		/// MIRRORING_END_OF_LOG_LSN column id
		/// </summary>
		public const int MIRRORING_END_OF_LOG_LSN_COLUMN_ID = 20;

		/// <summary>
		/// MIRRORING_REPLICATION_LSN column id
		/// </summary>
		public const int MIRRORING_REPLICATION_LSN_COLUMN_ID = 21;
	}
}
