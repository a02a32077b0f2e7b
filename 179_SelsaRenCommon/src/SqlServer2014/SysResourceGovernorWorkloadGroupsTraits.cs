/*
 * Supplies fixed metadata for the sys.resource_governor_workload_groups view as const values: full
 * and split names, a negative ID, a type code, four object-kind flags that are all false, and the
 * 1-based position of each column. Being const, these values are copied into calling assemblies at
 * compile time, so a change needs those callers rebuilt.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[resource_governor_workload_groups] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysResourceGovernorWorkloadGroupsTraits
    {
        public const string FULL_NAME = "[sys].[resource_governor_workload_groups]";

        public const int ID = -254;

        public const string SCHEMA = "sys";
        public const string NAME = "resource_governor_workload_groups";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int IMPORTANCE_COLUMN_ID = 3;
        public const int REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 4;
        public const int REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 5;
        public const int REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 6;
        public const int MAX_DOP_COLUMN_ID = 7;
        public const int GROUP_MAX_REQUESTS_COLUMN_ID = 8;
        /// <summary>
        /// Last of nine consecutive positions, so nine columns are described here.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 9;
    }

}
