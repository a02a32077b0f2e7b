/*
 * Constants for the inline table-valued function [sys].[dm_exec_sql_text]: its names, type code
 * "IF", four false flags and five column ordinals, from DBID at 1 to TEXT at 5.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExecSqlTextTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_sql_text]";

        public const int ID = -245973352;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_sql_text";

        /// <summary>
        /// "IF" is the SQL Server object type code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 DBID_COLUMN_ID = 1;

        public const Int32 OBJECTID_COLUMN_ID = 2;

        public const Int32 NUMBER_COLUMN_ID = 3;

        public const Int32 ENCRYPTED_COLUMN_ID = 4;

        public const Int32 TEXT_COLUMN_ID = 5;
    }
}
