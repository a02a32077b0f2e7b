/*
 * Compile-time constants for [sys].[dm_os_cluster_properties]: its names, ID, type code "V", four
 * false flags and six 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_cluster_properties]</summary>
	public static class SysDmOsClusterPropertiesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_cluster_properties]";
		public const int ID = -593859324;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_cluster_properties";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column names here are run together without underscores, as in VERBOSELOGGING at 1, and
		/// the ordinals still run from 1 to 6 without gaps.
		/// </summary>
		public const int VERBOSELOGGING_COLUMN_ID = 1;
		public const int SQLDUMPERDUMPFLAGS_COLUMN_ID = 2;
		public const int SQLDUMPERDUMPPATH_COLUMN_ID = 3;
		public const int SQLDUMPERDUMPTIMEOUT_COLUMN_ID = 4;
		public const int FAILURECONDITIONLEVEL_COLUMN_ID = 5;
		public const int HEALTHCHECKTIMEOUT_COLUMN_ID = 6;
	}
}
