/*
 * Constants identifying the [sys].[syslanguages] view and numbering its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyslanguagesTraits
    {
        public const string FULL_NAME = "[sys].[syslanguages]";
        /// <summary>
        /// Decimal -194, apart from the other view IDs, which fall in -129 to -143 and -196 to
        /// -203.
        /// </summary>
        public const int ID = -0000000194;

        public const string SCHEMA = "sys";
        public const string NAME = "syslanguages";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run 1 to 11; LANGID at 1 and MSGLANGID at 11 are separate columns.
        /// </summary>
        public const int LANGID_COLUMN_ID = 1;
        public const int DATEFORMAT_COLUMN_ID = 2;
        public const int DATEFIRST_COLUMN_ID = 3;
        public const int UPGRADE_COLUMN_ID = 4;
        /// <summary>
        /// NAME_COLUMN_ID is 5 here, while SysSysdatabasesTraits puts its name column at 1.
        /// </summary>
        public const int NAME_COLUMN_ID = 5;
        public const int ALIAS_COLUMN_ID = 6;
        public const int MONTHS_COLUMN_ID = 7;
        public const int SHORTMONTHS_COLUMN_ID = 8;
        public const int DAYS_COLUMN_ID = 9;
        public const int LCID_COLUMN_ID = 10;
        public const int MSGLANGID_COLUMN_ID = 11;
    }
}
