/*
 * Holds constants for [sys].[syschildinsts]: identity, four flags all true, and 1-based column
 * ordinals running from LSID (1) to SYSDBPATH (8) without gaps.
 */
namespace SelsaRen.Common.SqlServer2017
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
        /// Ordinals count from 1, not 0, so code that indexes a zero-based array by these values
        /// has to subtract one; SYSDBPATH_COLUMN_ID 8, for example, becomes index 7.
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
