/*
 * Holds constant metadata for sys.dm_exec_text_query_plan: its quoted name, schema, id, type code,
 * flags and the 1-based positions of its five result columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_exec_text_query_plan
    public static class SysDmExecTextQueryPlanTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_exec_text_query_plan]";
        public const int ID = -759672739;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_text_query_plan";
        /// <summary>
        /// "IF" marks an inline table-valued function, which is called with arguments in a query.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The first four positions match those in SysDmExecSqlTextTraits. Only position 5 differs:
        /// here it holds the query plan rather than the text.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        public const int QUERY_PLAN_COLUMN_ID = 5;

        #endregion
    }
}
