using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_sql_modules] object
    /// </summary>
    public static class SysServerSqlModulesTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_sql_modules]";
        /// <summary>
        /// A negative system id, next to server_assembly_modules (-239).
        /// </summary>
        public const Int32 ID = (Int32)(-238);
        public const String SCHEMA = "sys";
        public const String NAME = "server_sql_modules";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 5 are contiguous. Only ids 1 and 5 line up with server_assembly_modules; ids 2
        /// to 4 hold different columns.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for object_id column of [sys].[server_sql_modules]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for definition column of [sys].[server_sql_modules]
        /// </summary>
        public const Int32 DEFINITION_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for uses_ansi_nulls column of [sys].[server_sql_modules]
        /// </summary>
        public const Int32 USES_ANSI_NULLS_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for uses_quoted_identifier column of [sys].[server_sql_modules]
        /// </summary>
        public const Int32 USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for execute_as_principal_id column of [sys].[server_sql_modules]
        /// </summary>
        public const Int32 EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
    }
}
