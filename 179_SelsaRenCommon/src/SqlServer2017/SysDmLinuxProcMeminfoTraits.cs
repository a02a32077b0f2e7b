/*
 * Holds compile-time constants that describe one system view: its bracket-quoted full name, a
 * fixed integer id, a 1-based ordinal for each of its 46 columns, then its schema, bare name,
 * object type code and four classification flags. Every member is const, so the compiler copies
 * each value into the calling code, and callers see a change only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLinuxProcMeminfoTraits
    {
        /// <summary>
        /// Must equal "[" + SCHEMA + "].[" + NAME + "]". The three strings are separate literals,
        /// so editing one leaves the others stale.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_linux_proc_meminfo]";
        /// <summary>
        /// A literal that nothing here derives from the name, so it must be copied exactly when
        /// entries are added or changed.
        /// </summary>
        public const int ID = -193227329;

        /// <summary>
        /// Ordinals run from 1 to 46 with no gaps, in declaration order. A zero-based reader index
        /// is the ordinal minus one, so MEMFREE_KB at 2 is index 1 when the columns are selected in
        /// this order.
        /// </summary>
        public const int MEMTOTAL_KB_COLUMN_ID = 1;
        public const int MEMFREE_KB_COLUMN_ID = 2;
        public const int MEMAVAILABLE_KB_COLUMN_ID = 3;
        public const int BUFFERS_KB_COLUMN_ID = 4;
        public const int CACHED_KB_COLUMN_ID = 5;
        public const int SWAPCACHED_KB_COLUMN_ID = 6;
        public const int ACTIVE_KB_COLUMN_ID = 7;
        public const int INACTIVE_KB_COLUMN_ID = 8;
        public const int ACTIVE_ANON_KB_COLUMN_ID = 9;
        public const int INACTIVE_ANON_KB_COLUMN_ID = 10;
        public const int ACTIVE_FILE_KB_COLUMN_ID = 11;
        public const int INACTIVE_FILE_KB_COLUMN_ID = 12;
        public const int UNEVICTABLE_KB_COLUMN_ID = 13;
        public const int MLOCKED_KB_COLUMN_ID = 14;
        public const int SWAPTOTAL_KB_COLUMN_ID = 15;
        public const int SWAPFREE_KB_COLUMN_ID = 16;
        public const int DIRTY_KB_COLUMN_ID = 17;
        public const int WRITEBACK_KB_COLUMN_ID = 18;
        public const int ANONPAGES_KB_COLUMN_ID = 19;
        public const int MAPPED_KB_COLUMN_ID = 20;
        public const int SHMEM_KB_COLUMN_ID = 21;
        public const int SLAB_KB_COLUMN_ID = 22;
        public const int SRECLAIMABLE_KB_COLUMN_ID = 23;
        public const int SUNRECLAIM_KB_COLUMN_ID = 24;
        public const int KERNELSTACK_KB_COLUMN_ID = 25;
        public const int PAGETABLES_KB_COLUMN_ID = 26;
        public const int NFS_UNSTABLE_KB_COLUMN_ID = 27;
        public const int BOUNCE_KB_COLUMN_ID = 28;
        public const int WRITEBACKTMP_KB_COLUMN_ID = 29;
        public const int COMMITLIMIT_KB_COLUMN_ID = 30;
        public const int COMMITTED_AS_KB_COLUMN_ID = 31;
        public const int VMALLOCTOTAL_KB_COLUMN_ID = 32;
        public const int VMALLOCUSED_KB_COLUMN_ID = 33;
        public const int VMALLOCCHUNK_KB_COLUMN_ID = 34;
        public const int HARDWARECORRUPTED_KB_COLUMN_ID = 35;
        public const int ANONHUGEPAGES_KB_COLUMN_ID = 36;
        public const int CMATOTAL_KB_COLUMN_ID = 37;
        public const int CMAFREE_KB_COLUMN_ID = 38;
        public const int HUGEPAGES_TOTAL_COLUMN_ID = 39;
        public const int HUGEPAGES_FREE_COLUMN_ID = 40;
        public const int HUGEPAGES_RSVD_COLUMN_ID = 41;
        public const int HUGEPAGES_SURP_COLUMN_ID = 42;
        public const int HUGEPAGESIZE_KB_COLUMN_ID = 43;
        public const int DIRECTMAP4K_KB_COLUMN_ID = 44;
        public const int DIRECTMAP2M_KB_COLUMN_ID = 45;
        public const int OVERFLOW_COLUMN_ID = 46;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_linux_proc_meminfo";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
