/*
 * Const metadata for the view [sys].[dm_db_persisted_sku_features], with ids for its two columns.
 */
namespace SelsaRen.Common.SqlServer2019
{
    public static class SysDmDbPersistedSkuFeaturesTraits
    {
        public const string FULL_NAME = @"[sys].[dm_db_persisted_sku_features]";
        public const int ID = -354452907;
        public const string SCHEMA = @"sys";
        public const string NAME = @"dm_db_persisted_sku_features";
        public const string TYPE = @"V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// FEATURE_NAME comes first at 1 and FEATURE_ID second at 2, so the name, not the id, is
        /// the leading column.
        /// </summary>
        public const int FEATURE_NAME_COLUMN_ID = 1;
        public const int FEATURE_ID_COLUMN_ID = 2;
    }
}
