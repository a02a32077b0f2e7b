/*
 * Defines constants that name sys.dm_exec_query_statistics_xml and number its five result columns
 * from 1 to 5.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecQueryStatisticsXmlTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_statistics_xml]";
        public const int ID = -523604714;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_statistics_xml";
        /// <summary>
        /// IF marks an inline table-valued function, which a query calls with arguments.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The session and request ids at 1 and 2 match those in the query-profiles and requests
        /// constants, but the handle columns shift: SQL_HANDLE is 3 here and 6 in the requests
        /// constants.
        /// </summary>
        public const int SESSION_ID_COLUMN_ID = 1;

        public const int REQUEST_ID_COLUMN_ID = 2;

        public const int SQL_HANDLE_COLUMN_ID = 3;

        public const int PLAN_HANDLE_COLUMN_ID = 4;

        public const int QUERY_PLAN_COLUMN_ID = 5;

    }
}
