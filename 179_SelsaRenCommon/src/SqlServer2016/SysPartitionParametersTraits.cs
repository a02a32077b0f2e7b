/*
 * Supplies fixed metadata for [sys].[partition_parameters]: bracketed and split names, an ID, the
 * type code "V", four false flags, and the ordinal positions of eight columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysPartitionParametersTraits
    {
        public const string FULL_NAME = "[sys].[partition_parameters]";
        public const int ID = -434;
        public const string SCHEMA = "sys";
        public const string NAME = "partition_parameters";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions are 1-based and contiguous, so the last one, USER_TYPE_ID_COLUMN_ID at 8, also
        /// equals the number of columns described.
        /// </summary>
        public const int FUNCTION_ID_COLUMN_ID = 1;
        public const int PARAMETER_ID_COLUMN_ID = 2;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 3;
        public const int MAX_LENGTH_COLUMN_ID = 4;
        public const int PRECISION_COLUMN_ID = 5;
        public const int SCALE_COLUMN_ID = 6;
        public const int COLLATION_NAME_COLUMN_ID = 7;
        public const int USER_TYPE_ID_COLUMN_ID = 8;
    }
}
