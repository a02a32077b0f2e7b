/*
 * Holds compile-time constants describing one catalog object: its bracketed name, numeric ID, type
 * code, four classification flags and the ordinal of each column.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfoqueuesTraits
    {
        public const string FULL_NAME = "[sys].[sysfoqueues]";
        /// <summary>
        /// 0x4F is decimal 79.
        /// </summary>
        public const int ID = 0x4F;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfoqueues";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Column ordinals start at 1 and run without gaps to 5.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int LSN_COLUMN_ID = 2;
        public const int EPOCH_COLUMN_ID = 3;
        public const int CSN_COLUMN_ID = 4;
        public const int CREATED_COLUMN_ID = 5;
    }
}
