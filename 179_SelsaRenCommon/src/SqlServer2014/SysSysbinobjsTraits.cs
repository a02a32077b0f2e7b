/*
 * Fixed metadata for [sys].[sysbinobjs]: its quoted full name and parts, type code "S" with
 * positive ID 58, four true table-kind flags, and nine one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysbinobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysbinobjs]";
		public const int ID = 58;
		public const string SCHEMA = "sys";
		public const string NAME = "sysbinobjs";
		public const string TYPE = "S";

		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// CLASS and ID open the list at 1 and 2, the same first two ordinals as in
        /// SysSysaudactsTraits.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int NSID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int INTPROP_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        public const int MODIFIED_COLUMN_ID = 9;
    }
}
