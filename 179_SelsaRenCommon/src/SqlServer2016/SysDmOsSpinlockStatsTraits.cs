/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_spinlock_stats]: its name parts,
 * identifier, type code, kind flags and the 1-based positions of its six columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsSpinlockStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_spinlock_stats]";
		public const int ID = -772557003;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_spinlock_stats";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// NAME is at 1 here, whereas in the cache views it is at 2. Positions run from 1 to 6.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int COLLISIONS_COLUMN_ID = 2;
		public const int SPINS_COLUMN_ID = 3;
		public const int SPINS_PER_COLLISION_COLUMN_ID = 4;
		public const int SLEEP_TIME_COLUMN_ID = 5;
		public const int BACKOFFS_COLUMN_ID = 6;
	}
}
