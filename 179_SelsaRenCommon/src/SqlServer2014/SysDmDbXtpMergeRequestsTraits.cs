/*
 * Holds constants that name the [sys].[dm_db_xtp_merge_requests] view and give one-based ids to
 * its twenty-four columns. Every member is a const literal, so the values are fixed at compile
 * time and are copied into each assembly that uses them.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmDbXtpMergeRequestsTraits
    {
        /// <summary>
        /// Kept by hand equal to "[" + SCHEMA + "].[" + NAME + "]". Nothing verifies the match.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_xtp_merge_requests]";
        public const Int32 ID = -238377228;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_merge_requests";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 24 in unbroken order.
        /// </summary>
        public const Int32 DATABASE_ID_COLUMN_ID = 1;
        public const Int32 REQUEST_STATE_COLUMN_ID = 2;
        public const Int32 REQUEST_STATE_DESCRIPTION_COLUMN_ID = 3;
        public const Int32 DESTINATION_FILE_ID_COLUMN_ID = 4;
        public const Int32 MIN_TRANSACTION_ID_COLUMN_ID = 5;
        public const Int32 MAX_TRANSACTION_ID_COLUMN_ID = 6;
        public const Int32 COLLECTION_TIMESTAMP_COLUMN_ID = 7;
        public const Int32 CHECKPOINT_TIMESTAMP_COLUMN_ID = 8;
        /// <summary>
        /// The sixteen source file id columns take ids 9 through 24 in order, so SOURCEn has id n +
        /// 9. For example, SOURCE0 is 9, SOURCE10 is 19 and SOURCE15 is 24. Inserting a column
        /// before these would shift every one of them.
        /// </summary>
        public const Int32 SOURCE0_FILE_ID_COLUMN_ID = 9;
        public const Int32 SOURCE1_FILE_ID_COLUMN_ID = 10;
        public const Int32 SOURCE2_FILE_ID_COLUMN_ID = 11;
        public const Int32 SOURCE3_FILE_ID_COLUMN_ID = 12;
        public const Int32 SOURCE4_FILE_ID_COLUMN_ID = 13;
        public const Int32 SOURCE5_FILE_ID_COLUMN_ID = 14;
        public const Int32 SOURCE6_FILE_ID_COLUMN_ID = 15;
        public const Int32 SOURCE7_FILE_ID_COLUMN_ID = 16;
        public const Int32 SOURCE8_FILE_ID_COLUMN_ID = 17;
        public const Int32 SOURCE9_FILE_ID_COLUMN_ID = 18;
        public const Int32 SOURCE10_FILE_ID_COLUMN_ID = 19;
        public const Int32 SOURCE11_FILE_ID_COLUMN_ID = 20;
        public const Int32 SOURCE12_FILE_ID_COLUMN_ID = 21;
        public const Int32 SOURCE13_FILE_ID_COLUMN_ID = 22;
        public const Int32 SOURCE14_FILE_ID_COLUMN_ID = 23;
        public const Int32 SOURCE15_FILE_ID_COLUMN_ID = 24;
    }
}
