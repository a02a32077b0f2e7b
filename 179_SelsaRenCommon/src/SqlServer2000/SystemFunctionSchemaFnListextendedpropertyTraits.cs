/*
 * Holds the names, object ID, type code TF, flags and four 1-based result-column ordinals of
 * fn_listextendedproperty as consts inlined into callers.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Common.SqlServer2000
{
    public static class SystemFunctionSchemaFnListextendedpropertyTraits
    {
        public const string FULL_NAME = "[system_function_schema].[fn_listextendedproperty]";
        public const int ID = 498100815;
        public const string SCHEMA = "system_function_schema";
        public const string NAME = "fn_listextendedproperty";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// OBJTYPE and OBJNAME come before NAME and VALUE, so VALUE is 4 here against 3 in
        /// fn_trace_getinfo.
        /// </summary>
        public const int OBJTYPE_COLUMN_ID = 1;
        public const int OBJNAME_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int VALUE_COLUMN_ID = 4;
    }
}
