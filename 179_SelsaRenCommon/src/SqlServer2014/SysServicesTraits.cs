/*
 * Fixed metadata for the [sys].[services] view: its quoted full name and parts, type code "V",
 * all-false table-kind flags, and four one-based column ordinals ending with SERVICE_QUEUE_ID at
 * 4.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysServicesTraits
    {
        public const string FULL_NAME = "[sys].[services]";
		public const int ID = -444;
		public const string SCHEMA = "sys";
		public const string NAME = "services";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int SERVICE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SERVICE_QUEUE_ID_COLUMN_ID = 4;
    }
}
