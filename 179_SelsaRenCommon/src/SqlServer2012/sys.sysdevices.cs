/*
 * Constants for [sys].[sysdevices]: the quoted full name, a negative object id, schema, name, type
 * "V" with all kind flags false, and the ids of seven columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysdevicesTraits
    {
        public const string FULL_NAME = "[sys].[sysdevices]";
        public const int ID = -203;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdevices";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        
        public const int NAME_COLUMN_ID = 1;
        public const int SIZE_COLUMN_ID = 2;
        /// <summary>
        /// LOW and HIGH are separate columns at 3 and 4. Ids follow declaration order from 1.
        /// </summary>
        public const int LOW_COLUMN_ID = 3;
        public const int HIGH_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CNTRLTYPE_COLUMN_ID = 6;
        public const int PHYNAME_COLUMN_ID = 7;
    }
}
