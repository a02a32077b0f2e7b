/*
 * Gives sys.partition_parameters in SQL Server 2014 as constants for its names, id, view type,
 * flags and eight column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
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
        /// This is column 1 here, while sys.partition_functions places FUNCTION_ID at 2.
        /// </summary>
        public const int FUNCTION_ID_COLUMN_ID = 1;
        public const int PARAMETER_ID_COLUMN_ID = 2;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 3;
        public const int MAX_LENGTH_COLUMN_ID = 4;
        public const int PRECISION_COLUMN_ID = 5;
        public const int SCALE_COLUMN_ID = 6;
        public const int COLLATION_NAME_COLUMN_ID = 7;
        /// <summary>
        /// USER_TYPE_ID comes last at 8, after COLLATION_NAME, while SYSTEM_TYPE_ID sits at 3, so
        /// the two type columns are not adjacent.
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 8;
    }
}

#pragma warning restore CS1591
