/*
 * Constants for sys.system_components_surface_area_configuration, typed "V" with all four flags
 * false and a negative ID, followed by seven column positions numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSystemComponentsSurfaceAreaConfigurationTraits
   {
       public const string FULL_NAME = "[sys].[system_components_surface_area_configuration]";
       public const int ID = -575624558;
       public const string SCHEMA = "sys";
       public const string NAME = "system_components_surface_area_configuration";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       public const int COMPONENT_NAME_COLUMN_ID = 1;

       public const int DATABASE_NAME_COLUMN_ID = 2;

       public const int SCHEMA_NAME_COLUMN_ID = 3;

       public const int OBJECT_NAME_COLUMN_ID = 4;

       public const int STATE_COLUMN_ID = 5;

       /// <summary>
       /// TYPE_COLUMN_ID, at 6, is a column position and unrelated to the class-level TYPE string
       /// "V"; TYPE_DESC follows at 7 as the last column.
       /// </summary>
       public const int TYPE_COLUMN_ID = 6;

       public const int TYPE_DESC_COLUMN_ID = 7;
   }
}
