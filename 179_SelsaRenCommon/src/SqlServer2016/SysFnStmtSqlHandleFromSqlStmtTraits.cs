/*
 * Gives one SQL Server system object's names, ID, type code, four false flags and three column
 * positions from 1 to 3.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnStmtSqlHandleFromSqlStmtTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fn_stmt_sql_handle_from_sql_stmt]";
        public const int ID = -56560631;

        public const string SCHEMA = "sys";
        public const string NAME = "fn_stmt_sql_handle_from_sql_stmt";
        /// <summary>
        /// In SQL Server's object type codes, "IF" marks an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 1;
        public const int QUERY_SQL_TEXT_COLUMN_ID = 2;
        public const int QUERY_PARAMETERIZATION_TYPE_COLUMN_ID = 3;
#endregion
    }
}
