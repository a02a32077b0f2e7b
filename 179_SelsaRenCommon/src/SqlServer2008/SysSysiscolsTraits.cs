/*
 * Constants identifying the [sys].[sysiscols] system table and numbering its seven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysiscolsTraits
    {
        public const string FULL_NAME = "[sys].[sysiscols]";
        public const int ID = +0000000055;

        public const string SCHEMA = "sys";
        public const string NAME = "sysiscols";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// IDMAJOR and IDMINOR take ordinals 1 and 2, where SysSysidxstatsTraits declares ID and
        /// INDID.
        /// </summary>
        public const int IDMAJOR_COLUMN_ID = 1;
        public const int IDMINOR_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        /// <summary>
        /// INTPROP is 5 here and in SysSysidxstatsTraits.
        /// </summary>
        public const int INTPROP_COLUMN_ID = 5;
        public const int TINYPROP1_COLUMN_ID = 6;
        public const int TINYPROP2_COLUMN_ID = 7;
    }
}
