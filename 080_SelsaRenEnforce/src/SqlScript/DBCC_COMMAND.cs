/*
 * Names DBCC commands as single bits of a 64-bit flag enum, so one value can hold several commands
 * at once. Each named command has its own bit, from 0x1 up to 0x800000000000, 48 bits in all.
 */
using System;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// With Flags, CHECKDB | CHECKTABLE is 0x20 | 0x200 = 0x220, and ToString prints it as both
    /// names.
    /// </summary>
    [Flags]
    public enum DBCC_COMMAND : long
    {
        /// <summary>
        /// Zero sets no bit, so HasFlag(Unrecognized) is true for every value; compare with
        /// equality instead.
        /// </summary>
        Unrecognized = 0, 
        ALLOCCHECK = 0x1,
        ALLOCREPAIR = 0x2,
        CHECKALLOC = 0x4,
        CHECKCATALOG = 0x8,
        CHECKCONSTRAINTS = 0x10,
        CHECKDB = 0x20,
        TABLEREPAIR = 0x40,
        CHECKFILEGROUP = 0x80,
        CHECKIDENT = 0x100,
        CHECKTABLE = 0x200,
        CLEANTABLE = 0x400,
        USEROPTIONS = 0x800,
        UPDATEUSAGE = 0x1000,
        TABLECHECK = 0x2000,
        DROPCLEANBUFFERS = 0x4000,
        FREEPROCCACHE = 0x8000,
        FREESESSIONCACHE = 0x10000,
        FREESYSTEMCACHE = 0x20000,
        TRACESTATUS = 0x40000,
        SYSREPAIR = 0x80000,
        HELP = 0x100000,
        INPUTBUFFER = 0x200000,
        IVIEWCHECK = 0x400000,
        OPENTRAN = 0x800000,
        OUTPUTBUFFER = 0x1000000,
        PROCCACHE = 0x2000000,
        TRACEON = 0x4000000,
        SYSCHECK = 0x8000000,
        SHOW_STATISTICS = 0x10000000,
        SHRINKDATABASE = 0x20000000,
        SHRINKFILE = 0x40000000,
        /// <summary>
        /// From here on, values exceed the positive range of int, which is why the enum is backed
        /// by long.
        /// </summary>
        SQLPERF = 0x80000000,
        SSBCHECK = 0x100000000,
        TRACEOFF = 0x200000000,
        CONCURRENCYVIOLATION = 0x400000000,
        DBREINDEX = 0x800000000,
        INDEXDEFRAG = 0x1000000000,
        SHOWCONTIG = 0x2000000000,
        FLUSHAUTHCACHE = 0x4000000000,
        CLONEDATABASE = 0x8000000000,
        /// <summary>
        /// Underscored names have bits of their own, so ALLOC_CHECK (0x10000000000) never matches a
        /// test for ALLOCCHECK (0x1).
        /// </summary>
        ALLOC_CHECK = 0x10000000000,
        ALLOC_REPAIR = 0x20000000000,
        SSB_CHECK = 0x40000000000,
        SYS_CHECK = 0x80000000000,
        SYS_REPAIR = 0x100000000000,
        TABLE_CHECK = 0x200000000000,
        TABLE_REPAIR = 0x400000000000,
        IVIEW_CHECK = 0x800000000000
    }
}
