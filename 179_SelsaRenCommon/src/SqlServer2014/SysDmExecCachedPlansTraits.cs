/*
 * Holds constants that name the [sys].[dm_exec_cached_plans] view and give one-based ids to its
 * ten columns. The class has no state or behavior, and each value is a const copied into callers
 * at compile time.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecCachedPlansTraits
    {
        /// <summary>
        /// Must stay equal to the bracketed SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_cached_plans]";
        public const Int32 ID = -655991572;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_cached_plans";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 10 with no gaps.
        /// </summary>
        public const Int32 BUCKETID_COLUMN_ID = 1;
        public const Int32 REFCOUNTS_COLUMN_ID = 2;
        public const Int32 USECOUNTS_COLUMN_ID = 3;
        public const Int32 SIZE_IN_BYTES_COLUMN_ID = 4;
        public const Int32 MEMORY_OBJECT_ADDRESS_COLUMN_ID = 5;
        public const Int32 CACHEOBJTYPE_COLUMN_ID = 6;
        public const Int32 OBJTYPE_COLUMN_ID = 7;
        /// <summary>
        /// The plan handle at 8 and the parent plan handle at 10 are separated by the pool id at 9.
        /// </summary>
        public const Int32 PLAN_HANDLE_COLUMN_ID = 8;
        public const Int32 POOL_ID_COLUMN_ID = 9;
        public const Int32 PARENT_PLAN_HANDLE_COLUMN_ID = 10;
    }
}
