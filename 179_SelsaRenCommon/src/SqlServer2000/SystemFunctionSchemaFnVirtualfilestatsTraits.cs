/*
 * Describes fn_virtualfilestats with compile-time constants: its bracketed full name, schema and
 * name, object ID, type code TF, four false flags and 1-based ordinals for eight result columns.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

namespace SelsaRen.Common.SqlServer2000
{
    public static class SystemFunctionSchemaFnVirtualfilestatsTraits
    {
        public const string FULL_NAME = "[system_function_schema].[fn_virtualfilestats]";
        public const int ID = 1781581385;
        public const string SCHEMA = "system_function_schema";
        public const string NAME = "fn_virtualfilestats";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DBID and FILEID at 1 and 2 come before TIMESTAMP at 3. Read and write counts follow at 4
        /// and 5, byte counts at 6 and 7, and IOSTALLMS is last at 8, the highest valid ordinal.
        /// </summary>
        public const int DBID_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int TIMESTAMP_COLUMN_ID = 3;
        public const int NUMBERREADS_COLUMN_ID = 4;
        public const int NUMBERWRITES_COLUMN_ID = 5;
        public const int BYTESREAD_COLUMN_ID = 6;
        public const int BYTESWRITTEN_COLUMN_ID = 7;
        public const int IOSTALLMS_COLUMN_ID = 8;
    }
}
