/*
 * Holds, as constants, the metadata for the view [sys].[dm_db_persisted_sku_features]: its names,
 * object id, type code V, kind flags and the positions of its two columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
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
        /// <summary>
        /// Column positions start at 1, so FEATURE_ID is the second column.
        /// </summary>
        public const int FEATURE_NAME_COLUMN_ID = 1;
        public const int FEATURE_ID_COLUMN_ID = 2;
    } // end of public class SysDmDbPersistedSkuFeaturesTraits 
} //end of SelsaRen.Common.SqlServer2012
