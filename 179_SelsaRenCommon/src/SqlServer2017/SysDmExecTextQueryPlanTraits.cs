/*
 * Constants for [sys].[dm_exec_text_query_plan], an object of type "IF": its names, four false
 * flags and five 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExecTextQueryPlanTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_text_query_plan]";

        public const int ID = -759672739;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_text_query_plan";

        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals 1 to 4 match those in SysDmExecSqlTextTraits; only ordinal 5 differs, naming
        /// QUERY_PLAN instead of TEXT.
        /// </summary>
        public const Int32 DBID_COLUMN_ID = 1;

        public const Int32 OBJECTID_COLUMN_ID = 2;

        public const Int32 NUMBER_COLUMN_ID = 3;

        public const Int32 ENCRYPTED_COLUMN_ID = 4;

        public const Int32 QUERY_PLAN_COLUMN_ID = 5;
    }
}
