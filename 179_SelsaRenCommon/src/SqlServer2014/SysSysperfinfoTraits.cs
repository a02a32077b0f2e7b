/*
 * Constants for [sys].[sysperfinfo], type "V", object ID -209, every flag false, with IDs for five
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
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
        /// Five columns with IDs 1 to 5; a valid column ID for this object lies in that range.
        /// </summary>
        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
}
