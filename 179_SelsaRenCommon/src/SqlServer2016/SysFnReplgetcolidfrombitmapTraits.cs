/*
 * Holds compile-time constants that describe one SQL Server system object: its delimited name,
 * schema, bare name, an ID, a type code, four flags, and the one-based position of its single
 * column.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnReplgetcolidfrombitmapTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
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
#endregion
    }
}
