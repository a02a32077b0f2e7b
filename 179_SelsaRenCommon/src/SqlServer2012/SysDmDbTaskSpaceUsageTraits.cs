/*
 * Holds, as constants, the metadata for the view [sys].[dm_db_task_space_usage]: names, object id,
 * type code, kind flags and the 1-based positions of ten columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbTaskSpaceUsageTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_task_space_usage]";
        public const int ID = -1030289985;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_task_space_usage";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Same-named constants shift against SysDmDbSessionSpaceUsageTraits: SESSION_ID is 3 here
        /// and 1 there, DATABASE_ID 6 here and 2 there.
        /// </summary>
        public const int TASK_ADDRESS_COLUMN_ID = 1;
        public const int IS_REMOTE_TASK_COLUMN_ID = 2;
        public const int SESSION_ID_COLUMN_ID = 3;
        public const int REQUEST_ID_COLUMN_ID = 4;
        public const int EXEC_CONTEXT_ID_COLUMN_ID = 5;
        public const int DATABASE_ID_COLUMN_ID = 6;
        /// <summary>
        /// The four page-count columns keep the order used in the session class, offset by four:
        /// positions 3 to 6 there become 7 to 10 here.
        /// </summary>
        public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 7;
        public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 8;
        public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 9;
        public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 10;
    } // end of public class SysDmDbTaskSpaceUsageTraits 
} //end of SelsaRen.Common.SqlServer2012
