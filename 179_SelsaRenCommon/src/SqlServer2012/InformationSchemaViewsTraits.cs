/*
 * Gives [INFORMATION_SCHEMA].[VIEWS] constants for its full and split name, ID, type code, four
 * flags and six column numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaViewsTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[VIEWS]";
        public const Int32  ID  = -750419857;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "VIEWS";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// The view itself is identified by TABLE_CATALOG, TABLE_SCHEMA and TABLE_NAME at 1 to 3;
        /// VIEW_DEFINITION, CHECK_OPTION and IS_UPDATABLE follow at 4 to 6.
        /// </summary>
        public const Int32  TABLE_CATALOG_COLUMN_ID = 1;
        public const Int32  TABLE_SCHEMA_COLUMN_ID = 2;
        public const Int32  TABLE_NAME_COLUMN_ID = 3;
        public const Int32  VIEW_DEFINITION_COLUMN_ID = 4;
        public const Int32  CHECK_OPTION_COLUMN_ID = 5;
        public const Int32  IS_UPDATABLE_COLUMN_ID = 6;

        #endregion
    }
}
