/*
 * Holds compile-time constants that identify the SQL Server 2017 view sys.dm_db_xtp_transactions
 * and number its 40 columns from 1 to 40. Nothing is computed at run time. Callers read the name
 * parts, the object ID, the type code and the flags, and pick a column by its ID constant.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Every member is const, so C# copies each value into any assembly that uses it, and callers
    /// keep an old value until they are rebuilt.
    /// </summary>
    public static class SysDmDbXtpTransactionsTraits
    {

        /// <summary>
        /// Equals SCHEMA and NAME, each wrapped in square brackets and joined by a dot; keep all
        /// three in step if one changes.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_transactions]";
        /// <summary>
        /// Negative, as the object IDs of SQL Server system objects are.
        /// </summary>
        public const int ID = -12883407;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_db_xtp_transactions";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column IDs run 1 to 40 with no gaps, so the highest ID is also the column count, and a
        /// 0-based position would be the ID minus one.
        /// </summary>
        public const int NODE_ID_COLUMN_ID = 1;
        public const int XTP_TRANSACTION_ID_COLUMN_ID = 2;
        public const int TRANSACTION_ID_COLUMN_ID = 3;
        public const int SESSION_ID_COLUMN_ID = 4;
        public const int BEGIN_TSN_COLUMN_ID = 5;
        public const int END_TSN_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
        public const int STATE_DESC_COLUMN_ID = 8;
        public const int RESULT_COLUMN_ID = 9;
        public const int RESULT_DESC_COLUMN_ID = 10;
        public const int XTP_PARENT_TRANSACTION_NODE_ID_COLUMN_ID = 11;
        public const int XTP_PARENT_TRANSACTION_ID_COLUMN_ID = 12;
        public const int LAST_ERROR_COLUMN_ID = 13;
        public const int IS_SPECULATIVE_COLUMN_ID = 14;
        public const int IS_PREPARED_COLUMN_ID = 15;
        public const int IS_DELAYED_DURABILITY_COLUMN_ID = 16;
        /// <summary>
        /// The eight DEPENDENT_n_ADDRESS IDs are contiguous, so DEPENDENT_n_ADDRESS is 32 + n; for
        /// example, n = 5 gives 37.
        /// </summary>
        public const int MEMORY_ADDRESS_COLUMN_ID = 17;
        public const int DATABASE_ADDRESS_COLUMN_ID = 18;
        public const int THREAD_ID_COLUMN_ID = 19;
        public const int READ_SET_ROW_COUNT_COLUMN_ID = 20;
        public const int WRITE_SET_ROW_COUNT_COLUMN_ID = 21;
        public const int SCAN_SET_COUNT_COLUMN_ID = 22;
        public const int SAVEPOINT_GARBAGE_COUNT_COLUMN_ID = 23;
        public const int LOG_BYTES_REQUIRED_COLUMN_ID = 24;
        public const int COUNT_OF_ALLOCATIONS_COLUMN_ID = 25;
        public const int ALLOCATED_BYTES_COLUMN_ID = 26;
        public const int RESERVED_BYTES_COLUMN_ID = 27;
        public const int COMMIT_DEPENDENCY_COUNT_COLUMN_ID = 28;
        public const int COMMIT_DEPENDENCY_TOTAL_ATTEMPT_COUNT_COLUMN_ID = 29;
        public const int SCAN_AREA_COLUMN_ID = 30;
        public const int SCAN_AREA_DESC_COLUMN_ID = 31;
        public const int SCAN_LOCATION_COLUMN_ID = 32;
        public const int DEPENDENT_1_ADDRESS_COLUMN_ID = 33;
        public const int DEPENDENT_2_ADDRESS_COLUMN_ID = 34;
        public const int DEPENDENT_3_ADDRESS_COLUMN_ID = 35;
        public const int DEPENDENT_4_ADDRESS_COLUMN_ID = 36;
        public const int DEPENDENT_5_ADDRESS_COLUMN_ID = 37;
        public const int DEPENDENT_6_ADDRESS_COLUMN_ID = 38;
        public const int DEPENDENT_7_ADDRESS_COLUMN_ID = 39;
        public const int DEPENDENT_8_ADDRESS_COLUMN_ID = 40;
    }
}
