/*
 * Holds the identity of the view [sys].[system_internals_allocation_units] (object id -488, type
 * code "V") and the 1-based ordinals of its eleven columns as compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSystemInternalsAllocationUnitsTraits
    {
        public const string FULL_NAME    = "[sys].[system_internals_allocation_units]";
        public const int ID              = -488;
        public const string SCHEMA       = "sys";
        public const string NAME         = "system_internals_allocation_units";
        public const string TYPE         = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE        = false;
        public const bool IS_FAKE_TABLE   = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE and TYPE_DESC at 2 and 3 are columns of the view, distinct from the class's TYPE
        /// constant.
        /// </summary>
        public const int TYPE_COLUMN_ID       = 2;
        public const int TYPE_DESC_COLUMN_ID  = 3;
        public const int CONTAINER_ID_COLUMN_ID = 4;
        public const int FILEGROUP_ID_COLUMN_ID = 5;
        /// <summary>
        /// The page columns run without gaps from TOTAL_PAGES at 6 to FIRST_IAM_PAGE at 11.
        /// </summary>
        public const int TOTAL_PAGES_COLUMN_ID = 6;
        public const int USED_PAGES_COLUMN_ID = 7;
        public const int DATA_PAGES_COLUMN_ID = 8;
        public const int FIRST_PAGE_COLUMN_ID = 9;
        public const int ROOT_PAGE_COLUMN_ID  = 10;
        public const int FIRST_IAM_PAGE_COLUMN_ID = 11;
    }
}
