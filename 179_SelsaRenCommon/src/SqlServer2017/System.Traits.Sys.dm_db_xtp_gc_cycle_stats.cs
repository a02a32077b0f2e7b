/*
 * Describes sys.dm_db_xtp_gc_cycle_stats with constants: the view's identity values, four false
 * classification flags, and twenty-two column ordinals. Five cycle columns come first, followed by
 * one transaction count per generation.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpGcCycleStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_gc_cycle_stats]";
        public const int ID = -253460977;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_gc_cycle_stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals 1 to 5 describe the cycle itself: its id, start and end ticks, node id, and
        /// base generation.
        /// </summary>
        public const int CYCLE_ID_COLUMN_ID = 1;
        public const int TICKS_AT_CYCLE_START_COLUMN_ID = 2;
        public const int TICKS_AT_CYCLE_END_COLUMN_ID = 3;
        public const int NODE_ID_COLUMN_ID = 4;
        public const int BASE_GENERATION_COLUMN_ID = 5;
        /// <summary>
        /// XACTS_COPIED_TO_LOCAL at 6 sits between the cycle columns and the generation counts.
        /// </summary>
        public const int XACTS_COPIED_TO_LOCAL_COLUMN_ID = 6;
        /// <summary>
        /// XACTS_IN_GEN_n is at ordinal n + 7, so generation 0 is 7 and generation 15 is 22. The
        /// sixteen ordinals are contiguous, and none exist past generation 15.
        /// </summary>
        public const int XACTS_IN_GEN_0_COLUMN_ID = 7;
        public const int XACTS_IN_GEN_1_COLUMN_ID = 8;
        public const int XACTS_IN_GEN_2_COLUMN_ID = 9;
        public const int XACTS_IN_GEN_3_COLUMN_ID = 10;
        public const int XACTS_IN_GEN_4_COLUMN_ID = 11;
        public const int XACTS_IN_GEN_5_COLUMN_ID = 12;
        public const int XACTS_IN_GEN_6_COLUMN_ID = 13;
        public const int XACTS_IN_GEN_7_COLUMN_ID = 14;
        public const int XACTS_IN_GEN_8_COLUMN_ID = 15;
        public const int XACTS_IN_GEN_9_COLUMN_ID = 16;
        public const int XACTS_IN_GEN_10_COLUMN_ID = 17;
        public const int XACTS_IN_GEN_11_COLUMN_ID = 18;
        public const int XACTS_IN_GEN_12_COLUMN_ID = 19;
        public const int XACTS_IN_GEN_13_COLUMN_ID = 20;
        public const int XACTS_IN_GEN_14_COLUMN_ID = 21;
        public const int XACTS_IN_GEN_15_COLUMN_ID = 22;
    }
}
