/*
 * Holds compile-time constants for the SQL Server catalog object [sys].[syslockinfo]: its quoted
 * name, numeric id, schema and name parts, object type code, four kind flags, and one ordinal per
 * column, all reached through SysSyslockinfoTraits because the two partial declarations merge into
 * one static class.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSyslockinfoTraits
    {
        /// <summary>
        /// The schema and the name, each wrapped in square brackets and joined by a dot, so this
        /// always matches SCHEMA and NAME below.
        /// </summary>
        public const string FULL_NAME = "[sys].[syslockinfo]";
        public const int ID = -204;

        public const string SCHEMA = "sys";
        public const string NAME = "syslockinfo";

        /// <summary>
        /// V is the SQL Server object type code for a view, and all four flags below are false to
        /// match it.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSyslockinfoTraits
    {
        /// <summary>
        /// Ordinals start at 1 and rise by one without gaps, so the last one, 18, is also the
        /// column count.
        /// </summary>
        public const int RSC_TEXT_COLUMN_ID = 1;
        public const int RSC_BIN_COLUMN_ID = 2;
        public const int RSC_VALBLK_COLUMN_ID = 3;
        public const int RSC_DBID_COLUMN_ID = 4;
        public const int RSC_INDID_COLUMN_ID = 5;
        public const int RSC_OBJID_COLUMN_ID = 6;
        public const int RSC_TYPE_COLUMN_ID = 7;
        public const int RSC_FLAG_COLUMN_ID = 8;
        public const int REQ_MODE_COLUMN_ID = 9;
        public const int REQ_STATUS_COLUMN_ID = 10;
        public const int REQ_REFCNT_COLUMN_ID = 11;
        public const int REQ_CRYREFCNT_COLUMN_ID = 12;
        public const int REQ_LIFETIME_COLUMN_ID = 13;
        public const int REQ_SPID_COLUMN_ID = 14;
        public const int REQ_ECID_COLUMN_ID = 15;
        public const int REQ_OWNERTYPE_COLUMN_ID = 16;
        public const int REQ_TRANSACTIONID_COLUMN_ID = 17;
        public const int REQ_TRANSACTIONUOW_COLUMN_ID = 18;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008
