/*
 * Lists constants for [sys].[syssingleobjrefs]: names, object id 74, type "S", flags and six
 * column ordinals.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSyssingleobjrefsTraits
    {
        public const string FULL_NAME = "[sys].[syssingleobjrefs]";

        public const int ID = 74;

        public const string SCHEMA = "sys";

        public const string NAME = "syssingleobjrefs";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;

        public const bool IS_TABLE = true;

        public const bool IS_FAKE_TABLE = true;

        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run from 1 to 6 with no gaps, so the column count is 6 and a zero-based index
        /// is the ordinal minus 1.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;

        public const int DEPID_COLUMN_ID = 2;

        public const int DEPSUBID_COLUMN_ID = 3;

        public const int INDEPID_COLUMN_ID = 4;

        public const int INDEPSUBID_COLUMN_ID = 5;

        public const int STATUS_COLUMN_ID = 6;
    }
}
