/*
 * Defines constants that name the sys.dm_exec_input_buffer object and number its three result
 * columns from 1 to 3, for callers that use them by symbol.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecInputBufferTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_input_buffer]";
        public const int ID = -757872378;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_input_buffer";
        /// <summary>
        /// IF marks an inline table-valued function, which a query calls with arguments instead of
        /// selecting from it like a view.
        /// </summary>
        public const string TYPE = "IF";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int EVENT_TYPE_COLUMN_ID = 1;

        public const int PARAMETERS_COLUMN_ID = 2;

        public const int EVENT_INFO_COLUMN_ID = 3;

    }
}
