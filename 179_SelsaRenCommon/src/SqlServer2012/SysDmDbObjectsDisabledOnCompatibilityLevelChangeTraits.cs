/*
 * Holds, as compile-time constants, the metadata for the inline function object
 * [sys].[dm_db_objects_disabled_on_compatibility_level_change]: its names, numeric id, type code,
 * four kind flags (all false) and the 1-based positions of its five result columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbObjectsDisabledOnCompatibilityLevelChangeTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_objects_disabled_on_compatibility_level_change]";
        public const int ID = -984681752;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_objects_disabled_on_compatibility_level_change";
        /// <summary>
        /// IF is the sys.objects type code for an inline table-valued function; the four flags
        /// below are set on their own and are not derived from it.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int MINOR_ID_COLUMN_ID = 4;
        public const int DEPENDENCY_COLUMN_ID = 5;
    } // end of public class SysDmDbObjectsDisabledOnCompatibilityLevelChangeTraits 
} //end of SelsaRen.Common.SqlServer2012
