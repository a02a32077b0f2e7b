/*
 * Names [sys].[all_objects] and fixes its ID, type code, flags and the 1-based numbers of its
 * twelve columns as constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAllObjectsTraits
    {
        public const string FULL_NAME  = "[sys].[all_objects]";
        public const Int32  ID  = -101;
        public const string SCHEMA  = "sys";
        public const string NAME  = "all_objects";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Columns 1 to 12 match, number for number, the first twelve in SysAllViewsTraits, which
        /// continues to 19; changing a number in one class does not change it in the other.
        /// </summary>
        public const Int32  NAME_COLUMN_ID = 1;
        public const Int32  OBJECT_ID_COLUMN_ID = 2;
        public const Int32  PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32  SCHEMA_ID_COLUMN_ID = 4;
        public const Int32  PARENT_OBJECT_ID_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID (6) is the number of the view's TYPE column and is separate from the
        /// class-level TYPE string "V".
        /// </summary>
        public const Int32  TYPE_COLUMN_ID = 6;
        public const Int32  TYPE_DESC_COLUMN_ID = 7;
        public const Int32  CREATE_DATE_COLUMN_ID = 8;
        public const Int32  MODIFY_DATE_COLUMN_ID = 9;
        public const Int32  IS_MS_SHIPPED_COLUMN_ID = 10;
        public const Int32  IS_PUBLISHED_COLUMN_ID = 11;
        public const Int32  IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;

        #endregion
    }
}
