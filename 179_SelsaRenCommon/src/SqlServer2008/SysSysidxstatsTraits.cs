/*
 * Constants identifying the [sys].[sysidxstats] system table and numbering its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysidxstatsTraits
    {
        public const string FULL_NAME = "[sys].[sysidxstats]";
        /// <summary>
        /// Decimal 54, one below sysiscols at 55.
        /// </summary>
        public const int ID = +0000000054;

        public const string SCHEMA = "sys";
        public const string NAME = "sysidxstats";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID and INDID take ordinals 1 and 2 as in SysSysindexkeysTraits; from ordinal 3 the
        /// columns differ.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int INDID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int INTPROP_COLUMN_ID = 5;
        public const int FILLFACT_COLUMN_ID = 6;
        /// <summary>
        /// TYPE_COLUMN_ID (7) is the ordinal of a type column, not the class-level TYPE string "S".
        /// </summary>
        public const int TYPE_COLUMN_ID = 7;
        public const int TINYPROP_COLUMN_ID = 8;
        public const int DATASPACE_COLUMN_ID = 9;
        public const int LOBDS_COLUMN_ID = 10;
        public const int ROWSET_COLUMN_ID = 11;
    }
}
