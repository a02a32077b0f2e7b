/*
 * Describes [sys].[remote_service_bindings] with constants: bracketed and split names, an ID, the
 * type code "V", four false flags, and seven column positions.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysRemoteServiceBindingsTraits
    {
        public const string FULL_NAME = "[sys].[remote_service_bindings]";
        public const int ID = -460;
        public const string SCHEMA = "sys";
        public const string NAME = "remote_service_bindings";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME is at 1 and REMOTE_SERVICE_BINDING_ID at 2, so the name column comes before the ID
        /// here, as it does in SysPartitionSchemesTraits and SysProceduresTraits.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int REMOTE_SERVICE_BINDING_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 5;
        public const int REMOTE_PRINCIPAL_ID_COLUMN_ID = 6;
        public const int IS_ANONYMOUS_ON_COLUMN_ID = 7;
    }
}
