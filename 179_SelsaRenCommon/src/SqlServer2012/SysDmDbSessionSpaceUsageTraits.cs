/*
 * Holds, as constants, the metadata for the view [sys].[dm_db_session_space_usage]: names, object
 * id, type code, kind flags and the 1-based positions of six columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbSessionSpaceUsageTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_session_space_usage]";
        public const int ID = -922655422;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_session_space_usage";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Session and database ids come first, then allocation and deallocation counts in pairs:
        /// user objects at 3 and 4, internal objects at 5 and 6.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int USER_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 3;
        public const int USER_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 4;
        public const int INTERNAL_OBJECTS_ALLOC_PAGE_COUNT_COLUMN_ID = 5;
        public const int INTERNAL_OBJECTS_DEALLOC_PAGE_COUNT_COLUMN_ID = 6;
    } // end of public class SysDmDbSessionSpaceUsageTraits 
} //end of SelsaRen.Common.SqlServer2012
