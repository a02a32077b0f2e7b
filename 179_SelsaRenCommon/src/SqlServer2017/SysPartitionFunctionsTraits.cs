/*
 * Constants describing the sys.partition_functions view: name parts, ID, type code V and kind
 * flags, plus the nine column ordinals from NAME at 1 to MODIFY_DATE at 9.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysPartitionFunctionsTraits
    {
        public const string FULL_NAME = "[sys].[partition_functions]";
        public const int ID = -433;
        public const string SCHEMA = "sys";
        public const string NAME = "partition_functions";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// FUNCTION_ID is 2 here but 1 in SysPartitionParametersTraits and
        /// SysPartitionRangeValuesTraits, and 7 in SysPartitionSchemesTraits.
        /// </summary>
        public const int FUNCTION_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int FANOUT_COLUMN_ID = 5;
        public const int BOUNDARY_VALUE_ON_RIGHT_COLUMN_ID = 6;
        public const int IS_SYSTEM_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
    }
}
