/*
 * Holds compile-time constants for sys.fn_virtualservernodes: its name parts, id, "TF" type code,
 * four false flags and the ordinal of its single node name column, which is 1.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnVirtualservernodesTraits
    {
        public const string FULL_NAME = "[sys].[fn_virtualservernodes]";
        public const int ID = -947370682;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_virtualservernodes";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NODENAME_COLUMN_ID = 1;
    }
}
