/*
 * Fixed metadata for [sys].[sysasymkeys]: its quoted full name and parts, type code "S" with
 * positive ID 95, four true table-kind flags, and nine one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysasymkeysTraits
    {
        public const string FULL_NAME = "[sys].[sysasymkeys]";
		public const int ID = 95;
		public const string SCHEMA = "sys";
		public const string NAME = "sysasymkeys";
		public const string TYPE = "S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID_COLUMN_ID is ordinal 1, the position of a column named id. It is separate from the
        /// class's own ID constant, 95.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int THUMBPRINT_COLUMN_ID = 3;
        public const int BITLENGTH_COLUMN_ID = 4;
        public const int ALGORITHM_COLUMN_ID = 5;
        public const int MODIFIED_COLUMN_ID = 6;
        public const int PKEY_COLUMN_ID = 7;
        public const int ENCRTYPE_COLUMN_ID = 8;
        public const int PUKEY_COLUMN_ID = 9;
    }
}
