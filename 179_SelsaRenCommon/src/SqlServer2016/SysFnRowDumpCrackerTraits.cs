/*
 * Describes one SQL Server system object by name, ID, type code and flags, and gives eight column
 * positions numbered 1 through 8 with no gaps.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnRowDumpCrackerTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        /// <summary>
        /// Must stay equal to SCHEMA and NAME wrapped in square brackets and joined by a dot. Const
        /// values are copied into callers at build time, so after an edit every dependent must be
        /// rebuilt.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_RowDumpCracker]";
        public const int ID = -898718929;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_RowDumpCracker";
        public const string TYPE = "TF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int COLNAME_COLUMN_ID = 2;
        public const int ISINROW_COLUMN_ID = 3;
        public const int ISSPARSE_COLUMN_ID = 4;
        public const int ISRECORDPREFIXCOMPRESSED_COLUMN_ID = 5;
        public const int ISSYMBOL_COLUMN_ID = 6;
        public const int PREFIXBYTES_COLUMN_ID = 7;
        public const int INROWLENGTH_COLUMN_ID = 8;
#endregion
    }
}
