/*
 * Constant holder for the resource pools view, in the same shape as the volumes traits class: name
 * parts, a type code, four flags all set to false, and 39 column ids numbered 1 through 39 without
 * gaps. The class has no state and no methods, so there is no call order to respect; only the
 * values matter.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_resource_governor_resource_poolsTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmResourceGovernorResourcePoolsTraits
    {
        /// <summary>
        /// Bracket-quoted two-part name built from SCHEMA and NAME; T-SQL brackets make each part a
        /// delimited identifier.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pools]";
        public const int ID = -641734695;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_resource_pools";
        /// <summary>
        /// "V" is the SQL Server object type code for a view.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Pool id is column 1 here and in the volumes traits class, but column 3 in the workload
        /// groups traits class, so take the constant from the class that matches the object being
        /// read.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int STATISTICS_START_TIME_COLUMN_ID = 3;
        public const int TOTAL_CPU_USAGE_MS_COLUMN_ID = 4;
        public const int CACHE_MEMORY_KB_COLUMN_ID = 5;
        public const int COMPILE_MEMORY_KB_COLUMN_ID = 6;
        public const int USED_MEMGRANT_KB_COLUMN_ID = 7;
        public const int TOTAL_MEMGRANT_COUNT_COLUMN_ID = 8;
        public const int TOTAL_MEMGRANT_TIMEOUT_COUNT_COLUMN_ID = 9;
        public const int ACTIVE_MEMGRANT_COUNT_COLUMN_ID = 10;
        public const int ACTIVE_MEMGRANT_KB_COLUMN_ID = 11;
        public const int MEMGRANT_WAITER_COUNT_COLUMN_ID = 12;
        public const int MAX_MEMORY_KB_COLUMN_ID = 13;
        public const int USED_MEMORY_KB_COLUMN_ID = 14;
        public const int TARGET_MEMORY_KB_COLUMN_ID = 15;
        public const int OUT_OF_MEMORY_COUNT_COLUMN_ID = 16;
        public const int MIN_CPU_PERCENT_COLUMN_ID = 17;
        public const int MAX_CPU_PERCENT_COLUMN_ID = 18;
        public const int MIN_MEMORY_PERCENT_COLUMN_ID = 19;
        public const int MAX_MEMORY_PERCENT_COLUMN_ID = 20;
        public const int CAP_CPU_PERCENT_COLUMN_ID = 21;
        public const int MIN_IOPS_PER_VOLUME_COLUMN_ID = 22;
        public const int MAX_IOPS_PER_VOLUME_COLUMN_ID = 23;
        /// <summary>
        /// The sixteen read, write and issue counters at 24 to 39 follow the same order as columns
        /// 3 to 18 of the volumes traits class, shifted by 21. For example, READ_BYTES_TOTAL is 28
        /// here and 7 there, so same-named constants are not interchangeable.
        /// </summary>
        public const int READ_IO_QUEUED_TOTAL_COLUMN_ID = 24;
        public const int READ_IO_ISSUED_TOTAL_COLUMN_ID = 25;
        public const int READ_IO_COMPLETED_TOTAL_COLUMN_ID = 26;
        public const int READ_IO_THROTTLED_TOTAL_COLUMN_ID = 27;
        public const int READ_BYTES_TOTAL_COLUMN_ID = 28;
        public const int READ_IO_STALL_TOTAL_MS_COLUMN_ID = 29;
        public const int READ_IO_STALL_QUEUED_MS_COLUMN_ID = 30;
        public const int WRITE_IO_QUEUED_TOTAL_COLUMN_ID = 31;
        public const int WRITE_IO_ISSUED_TOTAL_COLUMN_ID = 32;
        public const int WRITE_IO_COMPLETED_TOTAL_COLUMN_ID = 33;
        public const int WRITE_IO_THROTTLED_TOTAL_COLUMN_ID = 34;
        public const int WRITE_BYTES_TOTAL_COLUMN_ID = 35;
        public const int WRITE_IO_STALL_TOTAL_MS_COLUMN_ID = 36;
        public const int WRITE_IO_STALL_QUEUED_MS_COLUMN_ID = 37;
        public const int IO_ISSUE_VIOLATIONS_TOTAL_COLUMN_ID = 38;
        public const int IO_ISSUE_DELAY_TOTAL_MS_COLUMN_ID = 39;
    }
}
