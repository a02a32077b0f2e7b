/*
 * Declares constants for [INFORMATION_SCHEMA].[TABLES]: bracketed and split names, an ID, type
 * code V, four false flags and four column numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaTablesTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[TABLES]";
        public const Int32  ID  = -157756449;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "TABLES";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Columns run 1 to 4, so TABLE_TYPE_COLUMN_ID also gives the count; a zero-based position
        /// is one less, e.g. TABLE_NAME is position 2.
        /// </summary>
        public const Int32  TABLE_CATALOG_COLUMN_ID = 1;
        public const Int32  TABLE_SCHEMA_COLUMN_ID = 2;
        public const Int32  TABLE_NAME_COLUMN_ID = 3;
        public const Int32  TABLE_TYPE_COLUMN_ID = 4;

        #endregion
    }
}
