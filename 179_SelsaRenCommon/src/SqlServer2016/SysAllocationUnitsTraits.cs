namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAllocationUnits" />.
    /// </summary>
    public static class SysAllocationUnitsTraits
    {
        /// <summary>
        /// Equals to "[sys].[allocation_units]"
        /// </summary>
        public const string FULL_NAME = "[sys].[allocation_units]";
        /// <summary>
        /// Equals to -400
        /// </summary>
        public const int ID = -400;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "allocation_units"
        /// </summary>
        public const string NAME = "allocation_units";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int CONTAINER_ID_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int DATA_SPACE_ID_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int TOTAL_PAGES_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int USED_PAGES_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int DATA_PAGES_COLUMN_ID = 8;
    }
}
