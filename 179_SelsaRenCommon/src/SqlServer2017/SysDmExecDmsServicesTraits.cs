/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_dms_services and number its three
 * columns 1 to 3.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecDmsServicesTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_dms_services]";
        public const int ID = -212661765;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_dms_services";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DMS_CORE_ID_COLUMN_ID = 1;
        /// <summary>
        /// COMPUTE_NODE_ID is 2 here, unlike the 1 it has in the compute node classes.
        /// </summary>
        public const int COMPUTE_NODE_ID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
    }
}
