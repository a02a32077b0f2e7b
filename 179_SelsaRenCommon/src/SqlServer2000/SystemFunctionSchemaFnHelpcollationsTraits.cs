/*
 * Gives the name, object ID, type code TF, flags and 1-based ordinals for the two result columns
 * of fn_helpcollations, as compile-time constants.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Common.SqlServer2000
{
    public static class SystemFunctionSchemaFnHelpcollationsTraits
    {
        public const string FULL_NAME = "[system_function_schema].[fn_helpcollations]";
        public const int ID = 1685581043;
        public const string SCHEMA = "system_function_schema";
        public const string NAME = "fn_helpcollations";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME_COLUMN_ID is 1 here but 3 in fn_listextendedproperty, so this constant is only
        /// valid for this function.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int DESCRIPTION_COLUMN_ID = 2;
    }
}
