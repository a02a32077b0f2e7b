/*
 * Holds constants naming [INFORMATION_SCHEMA].[TABLE_CONSTRAINTS] and giving each of its nine
 * columns a 1-based number.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class InformationSchemaTableConstraintsTraits
    {
        public const string FULL_NAME  = "[INFORMATION_SCHEMA].[TABLE_CONSTRAINTS]";
        /// <summary>
        /// Being a C# const, this value is baked into callers when they compile.
        /// </summary>
        public const Int32  ID  = -806458395;
        public const string SCHEMA  = "INFORMATION_SCHEMA";
        public const string NAME  = "TABLE_CONSTRAINTS";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// The constraint's catalog, schema and name take 1 to 3 and the table's catalog, schema
        /// and name take 4 to 6, leaving CONSTRAINT_TYPE and the two deferral columns at 7 to 9.
        /// </summary>
        public const Int32  CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const Int32  CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const Int32  CONSTRAINT_NAME_COLUMN_ID = 3;
        public const Int32  TABLE_CATALOG_COLUMN_ID = 4;
        public const Int32  TABLE_SCHEMA_COLUMN_ID = 5;
        public const Int32  TABLE_NAME_COLUMN_ID = 6;
        public const Int32  CONSTRAINT_TYPE_COLUMN_ID = 7;
        public const Int32  IS_DEFERRABLE_COLUMN_ID = 8;
        public const Int32  INITIALLY_DEFERRED_COLUMN_ID = 9;

        #endregion
    }
}
