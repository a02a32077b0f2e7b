/*
 * Constants for [dbo].[SYSREMOTE_CATALOGS], whose NAME and FULL_NAME keep the upper-case spelling,
 * plus its type flags and ordinals for its two columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteCatalogsTraits
    {
        public const string FULL_NAME = "[dbo].[SYSREMOTE_CATALOGS]";
        /// <summary>
        /// Kept as const, so callers embed this number at build time.
        /// </summary>
        public const int ID = 1730105204;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_CATALOGS";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int CATALOG_NAME_COLUMN_ID = 1;
        public const int DESCRIPTION_COLUMN_ID = 2;
    }
}
