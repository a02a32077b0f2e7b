/*
 * Compile-time constants for [sys].[dm_exec_text_query_plan]: its bracketed name, object id,
 * schema, name, "IF" type code, four false flags and the 1-based positions of its five columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// SelsaRen2014 information about [sys].[dm_exec_text_query_plan]
    /// </summary>
    public static class SysDmExecTextQueryPlanTraits
    {
        #region Trait values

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
        /// The five names and positions here are identical to those in the query-plan class, so
        /// either class's ids read the same column order.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;

        public const int OBJECTID_COLUMN_ID = 2;

        public const int NUMBER_COLUMN_ID = 3;

        public const int ENCRYPTED_COLUMN_ID = 4;

        public const int QUERY_PLAN_COLUMN_ID = 5;
        #endregion
    }
}
