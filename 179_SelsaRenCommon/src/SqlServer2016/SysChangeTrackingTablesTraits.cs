/*
 * Names the sys.change_tracking_tables view and gives the ordinals of its five columns, all as
 * compile-time constants.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysChangeTrackingTablesTraits
	{
		public const string FULL_NAME = "[sys].[change_tracking_tables]";
		/// <summary>
		/// ID is an integer literal kept beside the names; nothing in the class computes it.
		/// </summary>
		public const int ID = -499;
		public const string SCHEMA = "sys";
		public const string NAME = "change_tracking_tables";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// OBJECT_ID_COLUMN_ID is the ordinal of the object_id column, which is 1. It is not an
		/// object id value.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int IS_TRACK_COLUMNS_UPDATED_ON_COLUMN_ID = 2;
		public const int MIN_VALID_VERSION_COLUMN_ID = 3;
		public const int BEGIN_VERSION_COLUMN_ID = 4;
		public const int CLEANUP_VERSION_COLUMN_ID = 5;
	} // class SysChangeTrackingTablesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
