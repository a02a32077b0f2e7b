/*
 * Supplies constants for the SQL Server catalog view sys.tcp_endpoints: its quoted full name,
 * schema and view name, identifier -228, type code V, four flags all false, and 1-based ordinals
 * for its 13 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-tcp-endpoints-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for each TCP endpoint.
    /// </summary>
    public static class SysTcpEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[tcp_endpoints]";
        public const int ID = -228;
        public const string SCHEMA = "sys";
        public const string NAME = "tcp_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        /// <summary>
        /// Ordinals 1 to 10 have the same names and numbers as in SysViaEndpointsTraits. From 11 on
        /// the two part: PORT here and DISCRIMINATOR there both take 11, and IS_DYNAMIC_PORT and
        /// IP_ADDRESS at 12 and 13 exist only here.
        /// </summary>
        public const int PORT_COLUMN_ID = 11;
        public const int IS_DYNAMIC_PORT_COLUMN_ID = 12;
        public const int IP_ADDRESS_COLUMN_ID = 13;
    }
}
