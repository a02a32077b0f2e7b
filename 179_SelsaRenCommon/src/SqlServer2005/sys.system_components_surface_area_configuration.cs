/*
 * Describes the system_components_surface_area_configuration view in the sys schema as constants:
 * its bracket-quoted full name, ID, schema, name, type code "V", four flags that are all false,
 * and the 1-based ordinals of its seven columns.
 */
namespace SelsaRen.Common.SqlServer2005 {
    public static class SysSystemComponentsSurfaceAreaConfigurationTraits {
        /// <summary>
        /// FULL_NAME must match SCHEMA and NAME, each in square brackets and joined by a dot.
        /// </summary>
        public const string FULL_NAME = @"[sys].[system_components_surface_area_configuration]";
        public const int ID = -575624558;
        public const string SCHEMA = @"sys";
        public const string NAME = @"system_components_surface_area_configuration";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals 1 to 4 run component_name, database_name, schema_name and object_name, followed
        /// by state, type and type_desc at 5 to 7.
        /// </summary>
        public const int COMPONENT_NAME_COLUMN_ID = 1;
        public const int DATABASE_NAME_COLUMN_ID = 2;
        public const int SCHEMA_NAME_COLUMN_ID = 3;
        public const int OBJECT_NAME_COLUMN_ID = 4;
        public const int STATE_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
    }
}
