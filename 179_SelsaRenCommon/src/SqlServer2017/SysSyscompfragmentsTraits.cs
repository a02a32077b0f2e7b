/*
 * Holds constants for [sys].[syscompfragments]: identity, four flags all true, and positions 1 to
 * 8 for its columns, from CPRELID to ROWCNT.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSyscompfragmentsTraits
    {
        public const string FULL_NAME = "[sys].[syscompfragments]";
        public const int ID = 82;
        public const string SCHEMA = "sys";
        public const string NAME = "syscompfragments";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CPRELID_COLUMN_ID = 1;
        /// <summary>
        /// FRAGID (2) and FRAGOBJID (3) are adjacent but separate columns. The values follow
        /// declaration order, so a column inserted between them would require renumbering every
        /// constant after it.
        /// </summary>
        public const int FRAGID_COLUMN_ID = 2;
        public const int FRAGOBJID_COLUMN_ID = 3;
        public const int TS_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int DATASIZE_COLUMN_ID = 6;
        public const int ITEMCNT_COLUMN_ID = 7;
        public const int ROWCNT_COLUMN_ID = 8;
    }
}
