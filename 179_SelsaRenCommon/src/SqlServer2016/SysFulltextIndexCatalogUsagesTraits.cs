/*
 * Supplies one SQL Server view's names, ID, type code, four false flags and three column
 * positions, 1 to 3.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextIndexCatalogUsagesTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fulltext_index_catalog_usages]";
        public const int ID = -482;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_index_catalog_usages";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        /// <summary>
        /// The same name sits at 1 in SysFulltextCatalogsTraits, so positions hold only within
        /// their own class.
        /// </summary>
        public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 3;
#endregion
    }
}
