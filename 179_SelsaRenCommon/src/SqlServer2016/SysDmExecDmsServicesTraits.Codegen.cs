#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecDmsServicesTraits
    {
        /// <summary>
        /// Fixed metadata for the view sys.dm_exec_dms_services, the smallest view in this set with
        /// three columns.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_dms_services]";
        public const int ID = -212661765;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_dms_services";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The ordinals run from 1 to 3. COMPUTE_NODE_ID is 2 here but has another position in each
        /// other view that has it.
        /// </summary>
        public const int DMS_CORE_ID_COLUMN_ID = 1;
        public const int COMPUTE_NODE_ID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
    }
}
#pragma warning restore 1591
