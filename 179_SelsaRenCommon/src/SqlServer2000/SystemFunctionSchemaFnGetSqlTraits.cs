/*
 * Describes fn_get_sql in system_function_schema with compile-time constants: its bracketed full
 * name, schema and name, a fixed object ID, type code TF rather than the V of the
 * INFORMATION_SCHEMA classes, four false flags, and 1-based ordinals for five result columns.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Common.SqlServer2000
{
    public static class SystemFunctionSchemaFnGetSqlTraits
    {
        public const string FULL_NAME = "[system_function_schema].[fn_get_sql]";
        public const int ID = 1842157658;
        public const string SCHEMA = "system_function_schema";
        public const string NAME = "fn_get_sql";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DBID is 1 both here and in fn_virtualfilestats, but the second column differs: OBJECTID
        /// here, FILEID there.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        public const int TEXT_COLUMN_ID = 5;
    }
}
