/*
 * Describes [INFORMATION_SCHEMA].[VIEW_TABLE_USAGE] through compile-time constants for its name
 * parts, ID, type code, flags and six column numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaViewTableUsageTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[VIEW_TABLE_USAGE]";
        /// <summary>
        /// No code relates this ID to FULL_NAME; the pairing holds only because both are declared
        /// in the same class.
        /// </summary>
        public const Int32  ID  = -445705453;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "VIEW_TABLE_USAGE";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Numbers run 1 to 6 with no gaps, so TABLE_NAME_COLUMN_ID = 6 doubles as the column
        /// count.
        /// </summary>
        public const Int32  VIEW_CATALOG_COLUMN_ID = 1;
        public const Int32  VIEW_SCHEMA_COLUMN_ID = 2;
        public const Int32  VIEW_NAME_COLUMN_ID = 3;
        public const Int32  TABLE_CATALOG_COLUMN_ID = 4;
        public const Int32  TABLE_SCHEMA_COLUMN_ID = 5;
        public const Int32  TABLE_NAME_COLUMN_ID = 6;

        #endregion
    }
}
