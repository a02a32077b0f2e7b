/*
 * Holds compile-time constants for sys.fn_RowDumpCracker: its name parts, id, "TF" type code, four
 * false flags and one-based ordinals 1 to 4 for its result columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysFnRowDumpCrackerTraits
    {
        /// <summary>
        /// The mixed case of the name is kept verbatim inside the brackets, matching NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_RowDumpCracker]";
        public const int ID = -898718929;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_RowDumpCracker";
        public const string TYPE = "TF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int COLNAME_COLUMN_ID = 2;
        public const int ISINROW_COLUMN_ID = 3;
        public const int INROWLENGTH_COLUMN_ID = 4;
    }
}
