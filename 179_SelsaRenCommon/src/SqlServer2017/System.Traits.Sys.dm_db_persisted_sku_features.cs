/*
 * Holds compile-time constants that describe the SQL Server system view
 * sys.dm_db_persisted_sku_features: its bracketed full name, object id, schema, object type code,
 * four classification flags, and the ordinals of its two columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbPersistedSkuFeaturesTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_persisted_sku_features]";
        public const int ID = -354452907;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_persisted_sku_features";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int FEATURE_NAME_COLUMN_ID = 1;
        public const int FEATURE_ID_COLUMN_ID = 2;
    }
}
