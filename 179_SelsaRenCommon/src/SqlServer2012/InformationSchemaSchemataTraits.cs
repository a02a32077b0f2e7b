/*
 * Names [INFORMATION_SCHEMA].[SCHEMATA] and numbers its six columns 1 to 6 as constants, with the
 * same full-name, ID, type-code and flag fields as the sibling classes.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaSchemataTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[SCHEMATA]";
        public const Int32  ID  = -987659372;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "SCHEMATA";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Numbering is 1-based and contiguous, so DEFAULT_CHARACTER_SET_NAME_COLUMN_ID = 6 is also
        /// the column count.
        /// </summary>
        public const Int32  CATALOG_NAME_COLUMN_ID = 1;
        public const Int32  SCHEMA_NAME_COLUMN_ID = 2;
        public const Int32  SCHEMA_OWNER_COLUMN_ID = 3;
        public const Int32  DEFAULT_CHARACTER_SET_CATALOG_COLUMN_ID = 4;
        public const Int32  DEFAULT_CHARACTER_SET_SCHEMA_COLUMN_ID = 5;
        public const Int32  DEFAULT_CHARACTER_SET_NAME_COLUMN_ID = 6;

        #endregion
    }
}
