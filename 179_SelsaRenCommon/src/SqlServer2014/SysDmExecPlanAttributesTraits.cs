/*
 * Compile-time constants for [sys].[dm_exec_plan_attributes]: its bracketed name, object id,
 * schema, name, "IF" type code, four false flags and the positions of its three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// SelsaRen2014 information about [sys].[dm_exec_plan_attributes]
    /// </summary>
    public static class SysDmExecPlanAttributesTraits
    {
        #region Trait values

        public const string FULL_NAME = "[sys].[dm_exec_plan_attributes]";

        public const int ID = -69842288;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_plan_attributes";

        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions 1 to 3 are consecutive and 1-based, so the zero-based ordinal of VALUE is 1.
        /// </summary>
        public const int ATTRIBUTE_COLUMN_ID = 1;

        public const int VALUE_COLUMN_ID = 2;

        public const int IS_CACHE_KEY_COLUMN_ID = 3;
        #endregion
    }
}
