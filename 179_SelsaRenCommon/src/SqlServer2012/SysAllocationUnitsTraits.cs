/*
 * Fixes the name, ID, type code, flags and eight 1-based column numbers of
 * [sys].[allocation_units] as compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAllocationUnitsTraits
    {
        public const string FULL_NAME  = "[sys].[allocation_units]";
        public const Int32  ID  = -400;
        public const string SCHEMA  = "sys";
        public const string NAME  = "allocation_units";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// The three page counts sit together at 6 to 8, after the identifying and container
        /// columns; DATA_PAGES_COLUMN_ID = 8 is also the column count.
        /// </summary>
        public const Int32  ALLOCATION_UNIT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE_COLUMN_ID is the number of a column in the view and has nothing to do with the
        /// class-level TYPE string.
        /// </summary>
        public const Int32  TYPE_COLUMN_ID = 2;
        public const Int32  TYPE_DESC_COLUMN_ID = 3;
        public const Int32  CONTAINER_ID_COLUMN_ID = 4;
        public const Int32  DATA_SPACE_ID_COLUMN_ID = 5;
        public const Int32  TOTAL_PAGES_COLUMN_ID = 6;
        public const Int32  USED_PAGES_COLUMN_ID = 7;
        public const Int32  DATA_PAGES_COLUMN_ID = 8;

        #endregion
    }
}
