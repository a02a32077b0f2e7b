/*
 * Constants for the [sys].[service_queue_usages] view: name parts, object ID, type code and the
 * ordinals of its two columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysServiceQueueUsagesTraits
    {
        public const string FULL_NAME = "[sys].[service_queue_usages]";
        /// <summary>
        /// Negative, matching type V, while the S-typed classes use positive IDs.
        /// </summary>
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
