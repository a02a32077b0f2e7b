/*
 * Const metadata for [sys].[dm_db_objects_disabled_on_compatibility_level_change], an object of
 * type "IF" (inline table-valued function), with ids 1 to 5 for its five result columns.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbObjectsDisabledOnCompatibilityLevelChangeTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_objects_disabled_on_compatibility_level_change]";
        public const int ID = -984681752;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_objects_disabled_on_compatibility_level_change";
        public const string TYPE = @"IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// CLASS, CLASS_DESC and MAJOR_ID take ids 1 to 3 here, as in
        /// SysDmDbUncontainedEntitiesTraits. From id 4 on, the two classes differ.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int MINOR_ID_COLUMN_ID = 4;
        public const int DEPENDENCY_COLUMN_ID = 5;
    }
}
