/*
 * Gives one SQL Server view's names, ID, the "V" type code, four false flags and nine column
 * positions numbered 1 to 9.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextCatalogsTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Must equal SCHEMA and NAME in square brackets joined by a dot. Const values are inlined
        /// into callers at compile time, so a change needs those callers rebuilt.
        /// </summary>
        public const string FULL_NAME = "[sys].[fulltext_catalogs]";
        public const int ID = -440;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_catalogs";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PATH_COLUMN_ID = 3;
        public const int IS_DEFAULT_COLUMN_ID = 4;
        public const int IS_ACCENT_SENSITIVITY_ON_COLUMN_ID = 5;
        public const int DATA_SPACE_ID_COLUMN_ID = 6;
        public const int FILE_ID_COLUMN_ID = 7;
        public const int PRINCIPAL_ID_COLUMN_ID = 8;
        public const int IS_IMPORTING_COLUMN_ID = 9;
#endregion
    }
}
