/*
 * Constant descriptor for [sys].[dm_db_persisted_sku_features], giving its identity fields and the
 * positions of its two columns.
 */
namespace SelsaRen.Common.SqlServer2008
{

    /// <summary>
    /// SqlSystemViewTraits
    /// </summary>
    public static class SysDmDbPersistedSkuFeaturesTraits
    {
        #region Constants
        

        public const string FULL_NAME = "[sys].[dm_db_persisted_sku_features]";

        public const int ID = -354452907;

        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_persisted_sku_features";
        public const string TYPE = "V";
          
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;



        #region Columns



        /// <summary>
        /// FEATURE_NAME sits at ordinal 1 and FEATURE_ID at 2, so name comes before id in this
        /// object.
        /// </summary>
        public const int FEATURE_NAME_COLUMN_ID = 1;
        
        public const int FEATURE_ID_COLUMN_ID = 2;
        #endregion



        #endregion



    }

}
