/*
 * Describes the SQL Server 2014 view sys.partition_schemes through constants for its names, id,
 * view type code, flags and seven column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysPartitionSchemesTraits
    {
        public const string FULL_NAME = "[sys].[partition_schemes]";
        public const int ID = -438;
        public const string SCHEMA = "sys";
        public const string NAME = "partition_schemes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Among the listed columns, DATA_SPACE_ID at 2 is the scheme's own identifier column.
        /// </summary>
        public const int DATA_SPACE_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int IS_DEFAULT_COLUMN_ID = 5;
        public const int IS_SYSTEM_COLUMN_ID = 6;
        /// <summary>
        /// This is the last column at 7, so FUNCTION_ID here does not line up with position 2 in
        /// SysPartitionFunctionsTraits.
        /// </summary>
        public const int FUNCTION_ID_COLUMN_ID = 7;
    }
}

#pragma warning restore CS1591
