/*
 * Compile-time constants for a 52-column system view: its quoted full name, fixed id, gapless
 * 1-based column ordinals, schema, bare name, V type code and four false flags. Each member is
 * const, so its value is inlined into callers, and editing one here means rebuilding the code that
 * uses it.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLinuxProcSqlThreadsTraits
    {
        /// <summary>
        /// Kept in step with SCHEMA and NAME by hand: it is the schema and the name, each wrapped
        /// in square brackets and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_linux_proc_sql_threads]";
        /// <summary>
        /// A fixed literal id; nothing in this class computes or checks it.
        /// </summary>
        public const int ID = -404345227;

        /// <summary>
        /// Each ordinal is a separate literal that must match the column's position in the view.
        /// Changing one renumbers nothing else, so any shift has to be applied to every later
        /// constant by hand.
        /// </summary>
        public const int PID_COLUMN_ID = 1;
        public const int COMM_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int PPID_COLUMN_ID = 4;
        public const int PGRP_COLUMN_ID = 5;
        public const int SESSION_COLUMN_ID = 6;
        public const int TTY_NR_COLUMN_ID = 7;
        public const int TPGID_COLUMN_ID = 8;
        public const int FLAGS_COLUMN_ID = 9;
        public const int MINFLT_COLUMN_ID = 10;
        public const int CMINFLT_COLUMN_ID = 11;
        public const int MAJFLT_COLUMN_ID = 12;
        public const int CMAJFLT_COLUMN_ID = 13;
        public const int UTIME_COLUMN_ID = 14;
        public const int STIME_COLUMN_ID = 15;
        public const int CUTIME_COLUMN_ID = 16;
        public const int CSTIME_COLUMN_ID = 17;
        public const int PRIORITY_COLUMN_ID = 18;
        public const int NICE_COLUMN_ID = 19;
        public const int NUM_THREADS_COLUMN_ID = 20;
        public const int ITREALVALUE_COLUMN_ID = 21;
        public const int STARTTIME_COLUMN_ID = 22;
        public const int VSIZE_COLUMN_ID = 23;
        public const int RSS_COLUMN_ID = 24;
        public const int RSSLIM_COLUMN_ID = 25;
        public const int STARTCODE_COLUMN_ID = 26;
        public const int ENDCODE_COLUMN_ID = 27;
        public const int STARTSTACK_COLUMN_ID = 28;
        public const int KSTKESP_COLUMN_ID = 29;
        public const int KSTKEIP_COLUMN_ID = 30;
        public const int SIGNAL_COLUMN_ID = 31;
        public const int BLOCKED_COLUMN_ID = 32;
        public const int SIGIGNORE_COLUMN_ID = 33;
        public const int SIGCATCH_COLUMN_ID = 34;
        public const int WCHAN_COLUMN_ID = 35;
        public const int NSWAP_COLUMN_ID = 36;
        public const int CNSWAP_COLUMN_ID = 37;
        public const int EXIT_SIGNAL_COLUMN_ID = 38;
        public const int PROCESSOR_COLUMN_ID = 39;
        public const int RT_PRIORITY_COLUMN_ID = 40;
        public const int POLICY_COLUMN_ID = 41;
        public const int DELAYCCT_BLKIO_TICKS_COLUMN_ID = 42;
        public const int GUEST_TIME_COLUMN_ID = 43;
        public const int CGUEST_TIME_COLUMN_ID = 44;
        public const int START_DATA_COLUMN_ID = 45;
        public const int END_DATA_COLUMN_ID = 46;
        public const int START_BRK_COLUMN_ID = 47;
        public const int ARG_START_COLUMN_ID = 48;
        public const int ARG_END_COLUMN_ID = 49;
        public const int ENV_START_COLUMN_ID = 50;
        public const int ENV_END_COLUMN_ID = 51;
        /// <summary>
        /// The last and highest ordinal, which gives the 52-column count.
        /// </summary>
        public const int EXIT_CODE_COLUMN_ID = 52;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_linux_proc_sql_threads";
        public const string TYPE = "V";
        /// <summary>
        /// All four flags are const false, so a test such as if (IS_TABLE) is a constant condition
        /// that the compiler can drop.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
