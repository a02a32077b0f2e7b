/*
 * Constants locating the [sys].[services] view and its four columns by ordinal.
 */
namespace SelsaRen.Common.SqlServer2012
{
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
        /// <summary>
        /// Ordinals run 1 to 4. A shared column name can sit at a different ordinal in another
        /// class: SERVICE_ID is 2 here but 1 in the queue usages class.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int SERVICE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SERVICE_QUEUE_ID_COLUMN_ID = 4;
    }
}
