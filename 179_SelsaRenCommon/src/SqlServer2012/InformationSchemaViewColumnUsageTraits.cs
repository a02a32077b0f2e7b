/*
 * Holds the name, ID, type code, flags and 1-based column numbers of
 * [INFORMATION_SCHEMA].[VIEW_COLUMN_USAGE] as constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaViewColumnUsageTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[VIEW_COLUMN_USAGE]";
        public const Int32  ID  = -729637661;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "VIEW_COLUMN_USAGE";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// The view's catalog, schema and name are 1 to 3 and the table's are 4 to 6, with
        /// COLUMN_NAME last at 7; numbers 1 to 6 match VIEW_TABLE_USAGE exactly, and this view adds
        /// one column.
        /// </summary>
        public const Int32  VIEW_CATALOG_COLUMN_ID = 1;
        public const Int32  VIEW_SCHEMA_COLUMN_ID = 2;
        public const Int32  VIEW_NAME_COLUMN_ID = 3;
        public const Int32  TABLE_CATALOG_COLUMN_ID = 4;
        public const Int32  TABLE_SCHEMA_COLUMN_ID = 5;
        public const Int32  TABLE_NAME_COLUMN_ID = 6;
        public const Int32  COLUMN_NAME_COLUMN_ID = 7;

        #endregion
    }
}
