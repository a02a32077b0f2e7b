/*
 * Constants for [sys].[dm_exec_input_buffer], whose TYPE is IF, plus IDs for its three columns:
 * EVENT_TYPE 1, PARAMETERS 2 and EVENT_INFO 3. As in each class here, FULL_NAME is SCHEMA and NAME
 * bracket-quoted and joined by a dot.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecInputBufferTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_input_buffer]";
        public const int ID = -757872378;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_input_buffer";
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
#pragma warning restore 1591
