/*
 * Holds compile-time constants for [sys].[syschildinsts]: its bracket-quoted full name, object id,
 * schema, name, type code and kind flags, plus the id of each of its eight columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSyschildinstsTraits
    {
        public const string FULL_NAME = "[sys].[syschildinsts]";
        public const int ID = 80;
        public const string SCHEMA = "sys";
        public const string NAME = "syschildinsts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        /// <summary>
        /// Column ids run from 1 to 8 with no gaps, so the last id is also the column count.
        /// </summary>
        public const int LSID_COLUMN_ID = 1;
        public const int INAME_COLUMN_ID = 2;
        public const int IPIPENAME_COLUMN_ID = 3;
        public const int PID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CRDATE_COLUMN_ID = 6;
        public const int MODATE_COLUMN_ID = 7;
        public const int SYSDBPATH_COLUMN_ID = 8;
    }
}
