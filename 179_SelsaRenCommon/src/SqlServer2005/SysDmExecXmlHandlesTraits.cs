/*
 * Holds constant metadata for sys.dm_exec_xml_handles: its quoted name, schema, fixed id, type
 * code, four flags and the 1-based positions of its 12 columns. Every member is const and is
 * compiled into the code that reads it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_exec_xml_handles
    public static class SysDmExecXmlHandlesTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_exec_xml_handles]";
        public const int ID = -803153672;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_xml_handles";
        /// <summary>
        /// "IF" marks an inline table-valued function, so it is invoked with an argument list
        /// rather than selected from by name alone.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 12 are consecutive.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int DOCUMENT_ID_COLUMN_ID = 2;
        public const int NAMESPACE_DOCUMENT_ID_COLUMN_ID = 3;
        public const int SQL_HANDLE_COLUMN_ID = 4;
        /// <summary>
        /// The statement offsets are at positions 5 and 6 here, but at 7 and 8 in
        /// sys.dm_exec_requests. Do not reuse one view's constants for another.
        /// </summary>
        public const int STATEMENT_START_OFFSET_COLUMN_ID = 5;
        public const int STATEMENT_END_OFFSET_COLUMN_ID = 6;
        public const int CREATION_TIME_COLUMN_ID = 7;
        public const int ORIGINAL_DOCUMENT_SIZE_BYTES_COLUMN_ID = 8;
        public const int ORIGINAL_NAMESPACE_DOCUMENT_SIZE_BYTES_COLUMN_ID = 9;
        public const int NUM_OPENXML_CALLS_COLUMN_ID = 10;
        public const int DORMANT_DURATION_MS_COLUMN_ID = 11;
        public const int ROW_COUNT_COLUMN_ID = 12;

        #endregion
    }
}
