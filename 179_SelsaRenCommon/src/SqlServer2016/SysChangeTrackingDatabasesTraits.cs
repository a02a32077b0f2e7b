/*
 * Constants for the sys.change_tracking_databases view: its full and split names, the view type
 * code, the kind flags, and six 1-based column ordinals.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysChangeTrackingDatabasesTraits
	{
		public const string FULL_NAME = "[sys].[change_tracking_databases]";
		public const int ID = -258;
		public const string SCHEMA = "sys";
		public const string NAME = "change_tracking_databases";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// DATABASE_ID is ordinal 1, so its zero-based index would be 0. Each ordinal here is one
		/// more than its zero-based index.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int IS_AUTO_CLEANUP_ON_COLUMN_ID = 2;
		public const int RETENTION_PERIOD_COLUMN_ID = 3;
		public const int RETENTION_PERIOD_UNITS_COLUMN_ID = 4;
		public const int RETENTION_PERIOD_UNITS_DESC_COLUMN_ID = 5;
		/// <summary>
		/// MAX_CLEANUP_VERSION, at 6, closes the list.
		/// </summary>
		public const int MAX_CLEANUP_VERSION_COLUMN_ID = 6;
	} // class SysChangeTrackingDatabasesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
