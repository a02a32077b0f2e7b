/*
 * Constants for the [sys].[sysperfinfo] view: object ID -209, type code "V" with all four flags
 * false, and ordinals 1 to 5 for OBJECT_NAME through CNTR_TYPE.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysperfinfoTraits
    {
        public const string FULL_NAME = "[sys].[sysperfinfo]";
        public const int ID = -209;
        public const string SCHEMA = "sys";
        public const string NAME = "sysperfinfo";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The three name columns take 1 to 3, ahead of CNTR_VALUE at 4 and CNTR_TYPE at 5.
        /// </summary>
        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
}
