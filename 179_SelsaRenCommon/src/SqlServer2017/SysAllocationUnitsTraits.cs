/*
 * Constants for sys.allocation_units: the bracketed full name and its parts, the view type code,
 * four false flags and 1-based ids for eight columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysAllocationUnitsTraits
    {
       public const string FULL_NAME = "[sys].[allocation_units]";
       public const int ID = -400;

       public const string SCHEMA = "sys";
       public const string NAME = "allocation_units";
       public const string TYPE = "V";

       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       public const int ALLOCATION_UNIT_ID_COLUMN_ID = 1;
       public const int TYPE_COLUMN_ID = 2;
       public const int TYPE_DESC_COLUMN_ID = 3;
       public const int CONTAINER_ID_COLUMN_ID = 4;
       public const int DATA_SPACE_ID_COLUMN_ID = 5;
       /// <summary>
       /// The three page-count ids run 6, 7, 8, after the container and data-space ids at 4 and 5.
       /// </summary>
       public const int TOTAL_PAGES_COLUMN_ID = 6;
       public const int USED_PAGES_COLUMN_ID = 7;
       public const int DATA_PAGES_COLUMN_ID = 8;
    }
}
