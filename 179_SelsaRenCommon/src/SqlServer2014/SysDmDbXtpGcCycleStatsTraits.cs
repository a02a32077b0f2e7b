/*
 * Holds constants that name the [sys].[dm_db_xtp_gc_cycle_stats] view and give ids to its
 * twenty-one columns. The class is static and holds only consts, so it has no state and no order
 * of calls. Any caller that compiles against it embeds the values.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpGcCycleStatsTraits
    {
        /// <summary>
        /// Must stay equal to the bracketed SCHEMA and NAME pair, because nothing checks that the
        /// two agree.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_gc_cycle_stats]";
        public const Int32 ID = -253460977;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_gc_cycle_stats";
        /// <summary>
        /// "V" is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids are one-based and run without gaps from 1 to 21.
        /// </summary>
        public const Int32 CYCLE_ID_COLUMN_ID = 1;
        public const Int32 TICKS_AT_CYCLE_START_COLUMN_ID = 2;
        public const Int32 TICKS_AT_CYCLE_END_COLUMN_ID = 3;
        public const Int32 BASE_GENERATION_COLUMN_ID = 4;
        public const Int32 XACTS_COPIED_TO_LOCAL_COLUMN_ID = 5;
        /// <summary>
        /// The sixteen generation counters take ids 6 through 21 in order, so each id equals its
        /// generation number plus six. For example, XACTS_IN_GEN_10 is 10 + 6 = 16, and generation
        /// 15 ends the list at 21.
        /// </summary>
        public const Int32 XACTS_IN_GEN_0_COLUMN_ID = 6;
        public const Int32 XACTS_IN_GEN_1_COLUMN_ID = 7;
        public const Int32 XACTS_IN_GEN_2_COLUMN_ID = 8;
        public const Int32 XACTS_IN_GEN_3_COLUMN_ID = 9;
        public const Int32 XACTS_IN_GEN_4_COLUMN_ID = 10;
        public const Int32 XACTS_IN_GEN_5_COLUMN_ID = 11;
        public const Int32 XACTS_IN_GEN_6_COLUMN_ID = 12;
        public const Int32 XACTS_IN_GEN_7_COLUMN_ID = 13;
        public const Int32 XACTS_IN_GEN_8_COLUMN_ID = 14;
        public const Int32 XACTS_IN_GEN_9_COLUMN_ID = 15;
        public const Int32 XACTS_IN_GEN_10_COLUMN_ID = 16;
        public const Int32 XACTS_IN_GEN_11_COLUMN_ID = 17;
        public const Int32 XACTS_IN_GEN_12_COLUMN_ID = 18;
        public const Int32 XACTS_IN_GEN_13_COLUMN_ID = 19;
        public const Int32 XACTS_IN_GEN_14_COLUMN_ID = 20;
        public const Int32 XACTS_IN_GEN_15_COLUMN_ID = 21;
    }
}
