/*
 * Identifies the system base table sys.sysusermsgs: object id 45, type code "S", all IS_ flags
 * true, and five column ids.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysusermsgsTraits
    {
        public const string FULL_NAME = "[sys].[sysusermsgs]";
        public const int ID = 45;
        public const string SCHEMA = "sys";
        public const string NAME = "sysusermsgs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID_COLUMN_ID is the id of the column named id, which is 1. It is not the object id 45
        /// held in ID above.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int MSGLANGID_COLUMN_ID = 2;
        public const int SEVERITY_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int TEXT_COLUMN_ID = 5;
    }
}
