/*
 * Constants identifying the [sys].[sysconvgroup] system table and numbering its four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysconvgroupTraits
    {
        public const string FULL_NAME = "[sys].[sysconvgroup]";
        /// <summary>
        /// Decimal 71; the explicit plus sign and zero padding leave the value unchanged.
        /// </summary>
        public const int ID = +0000000071;

        public const string SCHEMA = "sys";
        public const string NAME = "sysconvgroup";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID_COLUMN_ID (1) is a column ordinal, not the table's ID of 71.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int SERVICE_ID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int REFCOUNT_COLUMN_ID = 4;
    }
}
