/*
 * Holds constants that name the [sys].[dm_db_xtp_transactions] view and give one-based ids to its
 * thirty-seven columns. Nothing is computed. Because every member is a const, any assembly that
 * reads these values copies them at compile time, and it keeps the old numbers until it is rebuilt
 * after a change here.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpTransactionsTraits
    {
        /// <summary>
        /// Must stay equal to "[" + SCHEMA + "].[" + NAME + "]", because no code enforces the
        /// match.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_transactions]";
        /// <summary>
        /// A literal integer, given as is and not computed here.
        /// </summary>
        public const Int32 ID = -12883407;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_transactions";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 37 without gaps.
        /// </summary>
        public const Int32 XTP_TRANSACTION_ID_COLUMN_ID = 1;
        public const Int32 TRANSACTION_ID_COLUMN_ID = 2;
        public const Int32 SESSION_ID_COLUMN_ID = 3;
        public const Int32 BEGIN_TSN_COLUMN_ID = 4;
        public const Int32 END_TSN_COLUMN_ID = 5;
        /// <summary>
        /// Each coded column is followed at the next id by its _DESC text column: STATE at 6 and 7,
        /// RESULT at 8 and 9, and SCAN_AREA at 27 and 28.
        /// </summary>
        public const Int32 STATE_COLUMN_ID = 6;
        public const Int32 STATE_DESC_COLUMN_ID = 7;
        public const Int32 RESULT_COLUMN_ID = 8;
        public const Int32 RESULT_DESC_COLUMN_ID = 9;
        public const Int32 LAST_ERROR_COLUMN_ID = 10;
        public const Int32 IS_SPECULATIVE_COLUMN_ID = 11;
        public const Int32 IS_PREPARED_COLUMN_ID = 12;
        public const Int32 IS_DELAYED_DURABILITY_COLUMN_ID = 13;
        public const Int32 MEMORY_ADDRESS_COLUMN_ID = 14;
        public const Int32 DATABASE_ADDRESS_COLUMN_ID = 15;
        public const Int32 THREAD_ID_COLUMN_ID = 16;
        public const Int32 READ_SET_ROW_COUNT_COLUMN_ID = 17;
        public const Int32 WRITE_SET_ROW_COUNT_COLUMN_ID = 18;
        public const Int32 SCAN_SET_COUNT_COLUMN_ID = 19;
        public const Int32 SAVEPOINT_GARBAGE_COUNT_COLUMN_ID = 20;
        public const Int32 LOG_BYTES_REQUIRED_COLUMN_ID = 21;
        public const Int32 COUNT_OF_ALLOCATIONS_COLUMN_ID = 22;
        public const Int32 ALLOCATED_BYTES_COLUMN_ID = 23;
        public const Int32 RESERVED_BYTES_COLUMN_ID = 24;
        public const Int32 COMMIT_DEPENDENCY_COUNT_COLUMN_ID = 25;
        public const Int32 COMMIT_DEPENDENCY_TOTAL_ATTEMPT_COUNT_COLUMN_ID = 26;
        public const Int32 SCAN_AREA_COLUMN_ID = 27;
        public const Int32 SCAN_AREA_DESC_COLUMN_ID = 28;
        public const Int32 SCAN_LOCATION_COLUMN_ID = 29;
        /// <summary>
        /// The eight dependent address columns end the list at ids 30 through 37, so DEPENDENT_n
        /// has id n + 29. For example, DEPENDENT_1 is 30 and DEPENDENT_8 is 37.
        /// </summary>
        public const Int32 DEPENDENT_1_ADDRESS_COLUMN_ID = 30;
        public const Int32 DEPENDENT_2_ADDRESS_COLUMN_ID = 31;
        public const Int32 DEPENDENT_3_ADDRESS_COLUMN_ID = 32;
        public const Int32 DEPENDENT_4_ADDRESS_COLUMN_ID = 33;
        public const Int32 DEPENDENT_5_ADDRESS_COLUMN_ID = 34;
        public const Int32 DEPENDENT_6_ADDRESS_COLUMN_ID = 35;
        public const Int32 DEPENDENT_7_ADDRESS_COLUMN_ID = 36;
        public const Int32 DEPENDENT_8_ADDRESS_COLUMN_ID = 37;
    }
}
