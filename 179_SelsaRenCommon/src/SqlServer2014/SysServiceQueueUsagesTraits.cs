/*
 * Fixed metadata for the two-column [sys].[service_queue_usages] view: its quoted full name and
 * parts, type code "V", all-false table-kind flags, and one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysServiceQueueUsagesTraits
    {
        public const string FULL_NAME = "[sys].[service_queue_usages]";
		public const int ID = -481;
		public const string SCHEMA = "sys";
		public const string NAME = "service_queue_usages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int SERVICE_ID_COLUMN_ID = 1;
        public const int SERVICE_QUEUE_ID_COLUMN_ID = 2;
    }
}
