/*
 * Constants identifying the [sys].[sysftstops] system table and numbering its four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysftstopsTraits
    {
        public const string FULL_NAME = "[sys].[sysftstops]";
        /// <summary>
        /// Decimal 85, the largest ID in this set.
        /// </summary>
        public const int ID = +0000000085;

        public const string SCHEMA = "sys";
        public const string NAME = "sysftstops";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const int STOPLISTID_COLUMN_ID = 1;
        public const int STOPWORD_COLUMN_ID = 2;
        /// <summary>
        /// LCID is ordinal 3 here and 10 in SysSyslanguagesTraits.
        /// </summary>
        public const int LCID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
    }
}
