/*
 * Names the catalog view [sys].[service_queue_usages] and its two columns as const values: the
 * service id at 1 and the queue id at 2, the same layout as the service contract usages class.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysServiceQueueUsagesTraits
	{
		public const string FULL_NAME = @"[sys].[service_queue_usages]";
		public const int ID = -481;
		public const string SCHEMA = @"sys";
		public const string NAME = @"service_queue_usages";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int SERVICE_ID_COLUMN_ID = 1;
		public const int SERVICE_QUEUE_ID_COLUMN_ID = 2;
	}
}
