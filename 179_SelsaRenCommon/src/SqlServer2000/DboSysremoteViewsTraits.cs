/*
 * Fixes the naming, ID, type code, kind flags and seven column ordinals of [dbo].[SYSREMOTE_VIEWS]
 * as constants.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteViewsTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_VIEWS]";
        public const int ID = 1778105375;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_VIEWS";
        /// <summary>
        /// TYPE is "S" and all four flags are true; the "V" code belongs to classes such as
        /// DboSysremoteloginsTraits, not to this one despite its name and its VIEW_DEFINITION
        /// column.
        /// </summary>
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int VIEW_DEFINITION_COLUMN_ID = 4;
        public const int CHECK_OPTION_COLUMN_ID = 5;
        public const int IS_UPDATABLE_COLUMN_ID = 6;
        public const int DESCRIPTION_COLUMN_ID = 7;
    }
}
