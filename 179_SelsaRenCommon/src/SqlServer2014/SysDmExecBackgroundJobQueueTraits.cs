/*
 * Holds constants that name the [sys].[dm_exec_background_job_queue] view and give one-based ids
 * to its twelve columns. The members are literal consts with no logic, so callers embed them when
 * they compile.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecBackgroundJobQueueTraits
    {
        /// <summary>
        /// Must equal the bracketed SCHEMA and NAME. Nothing derives it.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_background_job_queue]";
        public const Int32 ID = -840336043;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_background_job_queue";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 12 without gaps.
        /// </summary>
        public const Int32 TIME_QUEUED_COLUMN_ID = 1;
        public const Int32 JOB_ID_COLUMN_ID = 2;
        public const Int32 DATABASE_ID_COLUMN_ID = 3;
        /// <summary>
        /// The four numbered object id columns take ids 4 to 7, so OBJECT_IDn has id n + 3. For
        /// example, OBJECT_ID4 is 7.
        /// </summary>
        public const Int32 OBJECT_ID1_COLUMN_ID = 4;
        public const Int32 OBJECT_ID2_COLUMN_ID = 5;
        public const Int32 OBJECT_ID3_COLUMN_ID = 6;
        public const Int32 OBJECT_ID4_COLUMN_ID = 7;
        public const Int32 ERROR_CODE_COLUMN_ID = 8;
        public const Int32 REQUEST_TYPE_COLUMN_ID = 9;
        public const Int32 RETRY_COUNT_COLUMN_ID = 10;
        public const Int32 IN_PROGRESS_COLUMN_ID = 11;
        public const Int32 SESSION_ID_COLUMN_ID = 12;
    }
}
