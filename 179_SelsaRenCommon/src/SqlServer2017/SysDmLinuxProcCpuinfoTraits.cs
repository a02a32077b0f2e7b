/*
 * Constants for the SQL Server 2017 view sys.dm_linux_proc_cpuinfo, with its quoted name, id,
 * schema, name, view type code, four flags and twenty-seven column ordinals numbered from 1 in
 * view order.
 */
namespace SelsaRen.Common.SqlServer2017
{

    #region traits

    public static class SysDmLinuxProcCpuinfoTraits
    {
        public const string FULL_NAME = "[sys].[dm_linux_proc_cpuinfo]";
        public const int ID = -25163323;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_linux_proc_cpuinfo";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #region column IDs

        /// <summary>
        /// PROCESSOR is at 1 here but at 39 in SysDmLinuxProcAllStatTraits, so each constant must
        /// come from the class for the view being read.
        /// </summary>
        public const int PROCESSOR_COLUMN_ID = 1;
        public const int VENDOR_ID_COLUMN_ID = 2;
        public const int CPU_FAMILY_COLUMN_ID = 3;
        public const int MODEL_COLUMN_ID = 4;
        public const int MODEL_NAME_COLUMN_ID = 5;
        public const int STEPPING_COLUMN_ID = 6;
        public const int MICROCODE_COLUMN_ID = 7;
        /// <summary>
        /// CPU_MHZ and CACHE_SIZE_KB sit at 8 and 9. These constants hold only positions, and
        /// nothing in this class converts units.
        /// </summary>
        public const int CPU_MHZ_COLUMN_ID = 8;
        public const int CACHE_SIZE_KB_COLUMN_ID = 9;
        /// <summary>
        /// The columns PHYSICAL_ID, SIBLINGS, CORE_ID and CPU_CORES run from 10 to 13, followed by
        /// the two APICID columns at 14 and 15.
        /// </summary>
        public const int PHYSICAL_ID_COLUMN_ID = 10;
        public const int SIBLINGS_COLUMN_ID = 11;
        public const int CORE_ID_COLUMN_ID = 12;
        public const int CPU_CORES_COLUMN_ID = 13;
        public const int APICID_COLUMN_ID = 14;
        public const int INITIAL_APICID_COLUMN_ID = 15;
        public const int FPU_COLUMN_ID = 16;
        public const int FPU_EXCEPTION_COLUMN_ID = 17;
        public const int CPUID_LEVEL_COLUMN_ID = 18;
        public const int WP_COLUMN_ID = 19;
        /// <summary>
        /// FLAGS at 20 and BUGS at 21 are separate columns. FLAGS_COLUMN_ID here has no tie to the
        /// FLAGS_COLUMN_ID of 9 in the all-stat class.
        /// </summary>
        public const int FLAGS_COLUMN_ID = 20;
        public const int BUGS_COLUMN_ID = 21;
        public const int BOGOMIPS_COLUMN_ID = 22;
        public const int CLFLUSH_SIZE_COLUMN_ID = 23;
        public const int CACHE_ALIGNMENT_COLUMN_ID = 24;
        public const int ADDRESS_SIZES_COLUMN_ID = 25;
        public const int POWER_MANAGEMENT_COLUMN_ID = 26;
        /// <summary>
        /// OVERFLOW ends the list at 27.
        /// </summary>
        public const int OVERFLOW_COLUMN_ID = 27;

        #endregion
    }

    #endregion
}
