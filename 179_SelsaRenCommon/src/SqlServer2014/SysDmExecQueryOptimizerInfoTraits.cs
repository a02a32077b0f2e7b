/*
 * Compile-time constants for the view [sys].[dm_exec_query_optimizer_info]: its bracketed name,
 * object id, schema, name, "V" type code, four false flags and the positions of its three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// SelsaRen2014 information about [sys].[dm_exec_query_optimizer_info]
    /// </summary>
    public static class SysDmExecQueryOptimizerInfoTraits
    {
        #region Trait values

        public const string FULL_NAME = "[sys].[dm_exec_query_optimizer_info]";

        public const int ID = -917213099;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_query_optimizer_info";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The ids are 1-based and consecutive. VALUE at 3 is zero-based ordinal 2.
        /// </summary>
        public const int COUNTER_COLUMN_ID = 1;

        public const int OCCURRENCE_COLUMN_ID = 2;

        public const int VALUE_COLUMN_ID = 3;
        #endregion
    }
}
