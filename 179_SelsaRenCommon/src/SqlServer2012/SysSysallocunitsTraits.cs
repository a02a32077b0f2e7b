/*
 * Constants for [sys].[sysallocunits], which is typed S rather than V, has a positive object ID
 * and sets all four kind flags to true.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysallocunitsTraits
    {
        public const string FULL_NAME = "[sys].[sysallocunits]";
        public const int ID = 7;
        public const string SCHEMA = "sys";
        public const string NAME = "sysallocunits";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals 1 to 11 name the columns AUID through PCRESERVED in declaration order, with the
        /// three PC columns taking the last three slots, 9 to 11.
        /// </summary>
        public const int AUID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int OWNERID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int FGID_COLUMN_ID = 5;
        public const int PGFIRST_COLUMN_ID = 6;
        public const int PGROOT_COLUMN_ID = 7;
        public const int PGFIRSTIAM_COLUMN_ID = 8;
        public const int PCUSED_COLUMN_ID = 9;
        public const int PCDATA_COLUMN_ID = 10;
        public const int PCRESERVED_COLUMN_ID = 11;
    }
}
