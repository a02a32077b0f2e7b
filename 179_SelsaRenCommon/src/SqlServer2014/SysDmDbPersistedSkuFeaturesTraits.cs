/*
 * Gives the names, view code and two column ordinals for the SQL Server view
 * [sys].[dm_db_persisted_sku_features].
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbPersistedSkuFeaturesTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_persisted_sku_features]";
        public const int ID = -354452907;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_persisted_sku_features";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The feature name is ordinal 1 and its id is ordinal 2, so in this view the name comes
        /// before the id.
        /// </summary>
        public const int FEATURE_NAME_COLUMN_ID = 1;
        public const int FEATURE_ID_COLUMN_ID = 2;
    }
}
