/*
 * Holds compile-time constants for sys.fn_servershareddrives: its name parts, id, "TF" type code,
 * four false flags and the ordinal of its only result column, which is 1.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnServershareddrivesTraits
    {
        public const string FULL_NAME = "[sys].[fn_servershareddrives]";
        public const int ID = -292273640;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_servershareddrives";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DRIVENAME_COLUMN_ID = 1;
    }
}
