/*
 * Constants for the sys.partition_range_values view: its full, schema and short names, an ID, the
 * view type code with all kind flags false, and ordinals 1 to 4 for FUNCTION_ID, BOUNDARY_ID,
 * PARAMETER_ID and VALUE.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysPartitionRangeValuesTraits
    {
        public const string FULL_NAME = "[sys].[partition_range_values]";
        public const int ID = -435;
        public const string SCHEMA = "sys";
        public const string NAME = "partition_range_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int FUNCTION_ID_COLUMN_ID = 1;
        public const int BOUNDARY_ID_COLUMN_ID = 2;
        public const int PARAMETER_ID_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }
}
