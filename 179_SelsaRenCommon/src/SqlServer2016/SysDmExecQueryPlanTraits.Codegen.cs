/*
 * Constants for [sys].[dm_exec_query_plan], TYPE IF, and 1-based IDs for its five columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecQueryPlanTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_plan]";
        public const int ID = -430121581;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_plan";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The names here are DBID and OBJECTID without underscores, unlike DATABASE_ID and
        /// OBJECT_ID in other classes; the constants keep that spelling, so search for both forms.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        public const int QUERY_PLAN_COLUMN_ID = 5;
    }
}
#pragma warning restore 1591
