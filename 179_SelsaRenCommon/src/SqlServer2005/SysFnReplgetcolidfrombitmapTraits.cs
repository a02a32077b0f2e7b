/*
 * Holds compile-time constants for sys.fn_replgetcolidfrombitmap: its name parts, id, "TF" type
 * code, four false flags and the ordinal of its single result column, which is 1.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnReplgetcolidfrombitmapTraits
    {
        public const string FULL_NAME = "[sys].[fn_replgetcolidfrombitmap]";
        public const int ID = -94841804;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_replgetcolidfrombitmap";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int COLID_COLUMN_ID = 1;
    }
}
