/*
 * Gives [INFORMATION_SCHEMA].[TABLE_PRIVILEGES] its name parts, ID, type code and flags, and
 * numbers its seven columns from 1.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaTablePrivilegesTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[TABLE_PRIVILEGES]";
        public const Int32  ID  = -1072372588;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "TABLE_PRIVILEGES";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// GRANTOR and GRANTEE take 1 and 2, so the table columns start at 3 here rather than at 4
        /// as in TABLE_CONSTRAINTS; the same name TABLE_CATALOG_COLUMN_ID holds a different number
        /// in each class.
        /// </summary>
        public const Int32  GRANTOR_COLUMN_ID = 1;
        public const Int32  GRANTEE_COLUMN_ID = 2;
        public const Int32  TABLE_CATALOG_COLUMN_ID = 3;
        public const Int32  TABLE_SCHEMA_COLUMN_ID = 4;
        public const Int32  TABLE_NAME_COLUMN_ID = 5;
        public const Int32  PRIVILEGE_TYPE_COLUMN_ID = 6;
        public const Int32  IS_GRANTABLE_COLUMN_ID = 7;

        #endregion
    }
}
