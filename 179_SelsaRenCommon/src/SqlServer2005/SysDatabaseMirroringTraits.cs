/*
 * Holds fixed metadata for the sys.database_mirroring view: how to name it in SQL, an ID, the type
 * code "V", four flags that are all false, and the 1-based position of each of its 19 columns. The
 * class has no state or methods, so there is no call order to keep.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabaseMirroring object.
	/// </summary>
	public static class SysDatabaseMirroringTraits
	{
		public const string FULL_NAME = "[sys].[database_mirroring]";
		public const int ID = -241;
		public const string SCHEMA = "sys";
		public const string NAME = "database_mirroring";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// Ordinals start at 1, not 0, and run to 19 without gaps, so a zero-based index needs one
		/// subtracted; DATABASE_ID at ordinal 1 would sit at index 0.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int MIRRORING_GUID_COLUMN_ID = 2;
		public const int MIRRORING_STATE_COLUMN_ID = 3;
		public const int MIRRORING_STATE_DESC_COLUMN_ID = 4;
		public const int MIRRORING_ROLE_COLUMN_ID = 5;
		public const int MIRRORING_ROLE_DESC_COLUMN_ID = 6;
		public const int MIRRORING_ROLE_SEQUENCE_COLUMN_ID = 7;
		public const int MIRRORING_SAFETY_LEVEL_COLUMN_ID = 8;
		public const int MIRRORING_SAFETY_LEVEL_DESC_COLUMN_ID = 9;
		public const int MIRRORING_SAFETY_SEQUENCE_COLUMN_ID = 10;
		public const int MIRRORING_PARTNER_NAME_COLUMN_ID = 11;
		public const int MIRRORING_PARTNER_INSTANCE_COLUMN_ID = 12;
		public const int MIRRORING_WITNESS_NAME_COLUMN_ID = 13;
		public const int MIRRORING_WITNESS_STATE_COLUMN_ID = 14;
		public const int MIRRORING_WITNESS_STATE_DESC_COLUMN_ID = 15;
		public const int MIRRORING_FAILOVER_LSN_COLUMN_ID = 16;
		public const int MIRRORING_CONNECTION_TIMEOUT_COLUMN_ID = 17;
		public const int MIRRORING_REDO_QUEUE_COLUMN_ID = 18;
		public const int MIRRORING_REDO_QUEUE_TYPE_COLUMN_ID = 19;
		#endregion Column trait constants
	}
}
