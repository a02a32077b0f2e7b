/*
 * Provides constants for [sys].[dm_db_objects_disabled_on_compatibility_level_change], with type
 * code "IF" and ordinals for its five columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbObjectsDisabledOnCompatibilityLevelChangeTraits
    {
        /// <summary>
        /// Though this is a long name, FULL_NAME still follows the bracket, dot, bracket form built
        /// from SCHEMA and NAME.
        /// </summary>
        public const String FULL_NAME = "[sys].[dm_db_objects_disabled_on_compatibility_level_change]";
        public const int ID = -984681752;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_objects_disabled_on_compatibility_level_change";
        public const String TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// CLASS at 1 is followed by its text form CLASS_DESC at 2, then MAJOR_ID and MINOR_ID at 3
        /// and 4.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int MINOR_ID_COLUMN_ID = 4;
        public const int DEPENDENCY_COLUMN_ID = 5;
    }
}
