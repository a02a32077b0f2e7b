/*
 * Holds constant metadata for sys.dm_exec_sql_text: its quoted name, schema, id, type code, flags,
 * and the 1-based positions of its five result columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_exec_sql_text
    public static class SysDmExecSqlTextTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_exec_sql_text]";
        public const int ID = -245973352;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_sql_text";
        /// <summary>
        /// "IF" is the SQL Server type code for an inline table-valued function, which queries call
        /// with arguments rather than selecting from by name alone.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 5. The statement text is last, so it is ordinal 4 in a 0-based reader
        /// over all five columns.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        public const int TEXT_COLUMN_ID = 5;

        #endregion
    }
}
