/*
 * Gives the names, object ID, type code TF, flags and two 1-based result-column ordinals of
 * fn_trace_geteventinfo as compile-time constants.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Common.SqlServer2000
{
    public static class SystemFunctionSchemaFnTraceGeteventinfoTraits
    {
        public const string FULL_NAME = "[system_function_schema].[fn_trace_geteventinfo]";
        public const int ID = 1717581157;
        public const string SCHEMA = "system_function_schema";
        public const string NAME = "fn_trace_geteventinfo";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int EVENTID_COLUMN_ID = 1;
        /// <summary>
        /// COLUMNID is 2 here because EVENTID comes first, while in fn_trace_getfilterinfo it is 1.
        /// </summary>
        public const int COLUMNID_COLUMN_ID = 2;
    }
}
