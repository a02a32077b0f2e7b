/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_background_job_queue]: names,
 * object id, type code, kind flags and the 1-based positions of twelve columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecBackgroundJobQueueTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_background_job_queue]";
        public const int ID = -840336043;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_background_job_queue";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TIME_QUEUED_COLUMN_ID = 1;
        public const int JOB_ID_COLUMN_ID = 2;
        public const int DATABASE_ID_COLUMN_ID = 3;
        /// <summary>
        /// The four object id columns are numbered by suffix, OBJECT_ID1 at 4 through OBJECT_ID4 at
        /// 7, so suffix n sits at position n plus 3.
        /// </summary>
        public const int OBJECT_ID1_COLUMN_ID = 4;
        public const int OBJECT_ID2_COLUMN_ID = 5;
        public const int OBJECT_ID3_COLUMN_ID = 6;
        public const int OBJECT_ID4_COLUMN_ID = 7;
        public const int ERROR_CODE_COLUMN_ID = 8;
        public const int REQUEST_TYPE_COLUMN_ID = 9;
        public const int RETRY_COUNT_COLUMN_ID = 10;
        public const int IN_PROGRESS_COLUMN_ID = 11;
        /// <summary>
        /// SESSION_ID is last here, at 12, unlike classes such as SysDmExecConnectionsTraits where
        /// it comes first.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 12;
    } // end of public class SysDmExecBackgroundJobQueueTraits 
} //end of SelsaRen.Common.SqlServer2012
