/*
 * Constants for [sys].[sysfgfrag]: the quoted full name, object id, schema, name, type "S" with
 * all flags true, and the ids of five columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfgfragTraits
    {
        public const string FULL_NAME = "[sys].[sysfgfrag]";
        public const int ID = 19;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfgfrag";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        public const int FGID_COLUMN_ID = 1;
        public const int FGFRAGID_COLUMN_ID = 2;
        /// <summary>
        /// DBFRAGID is 3 here but 1 in the sysdbfiles traits, because each class numbers its own
        /// columns from 1.
        /// </summary>
        public const int DBFRAGID_COLUMN_ID = 3;
        public const int PHFGID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
}
