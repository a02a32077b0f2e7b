/*
 * Constants for the system table [sys].[sysrmtlgns], object ID 47, type "S" with all flags true,
 * and IDs 1 to 5 for its columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysSysrmtlgnsTraits
    {
        public const string FULL_NAME = "[sys].[sysrmtlgns]";
        public const int ID = 47;
        public const string SCHEMA = "sys";
        public const string NAME = "sysrmtlgns";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// The first column is SRVID, not ID, and this class has no ID_COLUMN_ID.
        /// </summary>
        public const int SRVID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int LGNID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int MODATE_COLUMN_ID = 5;
    }
}
