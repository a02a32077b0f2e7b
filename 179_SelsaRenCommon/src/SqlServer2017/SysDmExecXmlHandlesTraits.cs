/*
 * Constants for [sys].[dm_exec_xml_handles], type "IF": its split and bracketed names, four false
 * flags and twelve consecutive 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExecXmlHandlesTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_xml_handles]";

        public const int ID = -803153672;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_xml_handles";

        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals are local to each object: SQL_HANDLE is 4 here but 5 in
        /// SysDmExecTriggerStatsTraits, so take the ordinal from the class of the object being
        /// read.
        /// </summary>
        public const Int32 SESSION_ID_COLUMN_ID = 1;

        public const Int32 DOCUMENT_ID_COLUMN_ID = 2;

        public const Int32 NAMESPACE_DOCUMENT_ID_COLUMN_ID = 3;

        public const Int32 SQL_HANDLE_COLUMN_ID = 4;

        /// <summary>
        /// The start and end offset columns sit at adjacent ordinals, 5 and 6.
        /// </summary>
        public const Int32 STATEMENT_START_OFFSET_COLUMN_ID = 5;

        public const Int32 STATEMENT_END_OFFSET_COLUMN_ID = 6;

        public const Int32 CREATION_TIME_COLUMN_ID = 7;

        public const Int32 ORIGINAL_DOCUMENT_SIZE_BYTES_COLUMN_ID = 8;

        public const Int32 ORIGINAL_NAMESPACE_DOCUMENT_SIZE_BYTES_COLUMN_ID = 9;

        public const Int32 NUM_OPENXML_CALLS_COLUMN_ID = 10;

        public const Int32 DORMANT_DURATION_MS_COLUMN_ID = 11;

        /// <summary>
        /// ROW_COUNT is 12 here, while SysDmExecSessionsTraits puts its ROW_COUNT at 40; a shared
        /// constant name does not mean a shared ordinal.
        /// </summary>
        public const Int32 ROW_COUNT_COLUMN_ID = 12;
    }
}
