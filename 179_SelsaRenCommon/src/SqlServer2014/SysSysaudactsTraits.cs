/*
 * Fixed metadata for [sys].[sysaudacts]: its quoted full name and parts, type code "S" with
 * positive ID 59, four true table-kind flags, and seven one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysaudactsTraits
    {
        public const string FULL_NAME = "[sys].[sysaudacts]";
		public const int ID = 59;
		public const string SCHEMA = "sys";
		public const string NAME = "sysaudacts";
		public const string TYPE = "S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run 1 to 7 in declaration order, starting with CLASS and ID.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int GRANTEE_COLUMN_ID = 4;
        public const int AUDIT_SPEC_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
    }
}
