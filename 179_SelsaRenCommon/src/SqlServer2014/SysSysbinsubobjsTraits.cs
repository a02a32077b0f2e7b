/*
 * Fixed metadata for [sys].[sysbinsubobjs]: its quoted full name and parts, type code "S" with
 * positive ID 97, four true table-kind flags, and six one-based ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysbinsubobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysbinsubobjs]";
		public const int ID = 97;
		public const string SCHEMA = "sys";
		public const string NAME = "sysbinsubobjs";
		public const string TYPE = "S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// CLASS is 1, as in SysSysbinobjsTraits, but the second column here is IDMAJOR rather than
        /// ID.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int IDMAJOR_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int INTPROP_COLUMN_ID = 6;
    }
}
