/*
 * Supplies one SQL Server view's names, ID, type code, four false flags and four column positions
 * from 1 to 4.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextSemanticLanguageStatisticsDatabaseTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so renaming one means editing all three.
        /// </summary>
        public const string FULL_NAME = "[sys].[fulltext_semantic_language_statistics_database]";
        public const int ID = -264;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_semantic_language_statistics_database";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int REGISTER_DATE_COLUMN_ID = 2;
        public const int REGISTERED_BY_COLUMN_ID = 3;
        /// <summary>
        /// VERSION_COLUMN_ID is position 4, not a version value.
        /// </summary>
        public const int VERSION_COLUMN_ID = 4;
#endregion
    }
}
