/*
 * Const metadata for the view [sys].[dm_db_uncontained_entities] and ids 1 to 9 for its columns.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbUncontainedEntitiesTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_uncontained_entities]";
        public const int ID = -657753107;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_uncontained_entities";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        /// <summary>
        /// The statement columns at 4 to 7 sit between MAJOR_ID and the two feature columns,
        /// FEATURE_NAME at 8 and FEATURE_TYPE_NAME at 9. SysDmDbPersistedSkuFeaturesTraits puts its
        /// FEATURE_NAME at 1, so the id depends on which class is used.
        /// </summary>
        public const int STATEMENT_LINE_NUMBER_COLUMN_ID = 4;
        public const int STATEMENT_OFFSET_BEGIN_COLUMN_ID = 5;
        public const int STATEMENT_OFFSET_END_COLUMN_ID = 6;
        public const int STATEMENT_TYPE_COLUMN_ID = 7;
        public const int FEATURE_NAME_COLUMN_ID = 8;
        public const int FEATURE_TYPE_NAME_COLUMN_ID = 9;
    }
}
