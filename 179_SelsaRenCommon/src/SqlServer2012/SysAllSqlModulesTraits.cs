/*
 * Holds constants naming [sys].[all_sql_modules] and numbering its nine columns 1 to 9, along with
 * the usual ID, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAllSqlModulesTraits
    {
        public const string FULL_NAME  = "[sys].[all_sql_modules]";
        public const Int32  ID  = -107;
        public const string SCHEMA  = "sys";
        public const string NAME  = "all_sql_modules";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// OBJECT_ID is column 1 and EXECUTE_AS_PRINCIPAL_ID ends the list at 9;
        /// SysAssemblyModulesTraits has the same last two names, NULL_ON_NULL_INPUT and
        /// EXECUTE_AS_PRINCIPAL_ID, but at 5 and 6 instead of 8 and 9.
        /// </summary>
        public const Int32  OBJECT_ID_COLUMN_ID = 1;
        public const Int32  DEFINITION_COLUMN_ID = 2;
        public const Int32  USES_ANSI_NULLS_COLUMN_ID = 3;
        public const Int32  USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        public const Int32  IS_SCHEMA_BOUND_COLUMN_ID = 5;
        public const Int32  USES_DATABASE_COLLATION_COLUMN_ID = 6;
        public const Int32  IS_RECOMPILED_COLUMN_ID = 7;
        public const Int32  NULL_ON_NULL_INPUT_COLUMN_ID = 8;
        public const Int32  EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;

        #endregion
    }
}
