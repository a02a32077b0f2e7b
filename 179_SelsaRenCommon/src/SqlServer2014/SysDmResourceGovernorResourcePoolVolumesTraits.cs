/*
 * Holds compile-time constants for one SQL Server object: its bracketed full name, schema and
 * name, a fixed integer id, a type code, four classification flags and one numbered id for each
 * column. Nothing here runs, so callers read the values directly. C# inlines const values into the
 * assemblies that use them, so a changed number reaches callers only after they are rebuilt.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_resource_governor_resource_pool_volumesTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmResourceGovernorResourcePoolVolumesTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]" written out by hand, so editing SCHEMA or NAME
        /// means editing this string too.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pool_volumes]";
        /// <summary>
        /// Fixed value; nothing in the class derives it from the name.
        /// </summary>
        public const int ID = -1067705889;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_resource_pool_volumes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Column ids here start at 1 and run without gaps to 18; a zero-based ordinal for the same
        /// column would be one less.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 1;
        public const int VOLUME_NAME_COLUMN_ID = 2;
        public const int READ_IO_QUEUED_TOTAL_COLUMN_ID = 3;
        public const int READ_IO_ISSUED_TOTAL_COLUMN_ID = 4;
        public const int READ_IO_COMPLETED_TOTAL_COLUMN_ID = 5;
        public const int READ_IO_THROTTLED_TOTAL_COLUMN_ID = 6;
        public const int READ_BYTES_TOTAL_COLUMN_ID = 7;
        public const int READ_IO_STALL_TOTAL_MS_COLUMN_ID = 8;
        public const int READ_IO_STALL_QUEUED_MS_COLUMN_ID = 9;
        public const int WRITE_IO_QUEUED_TOTAL_COLUMN_ID = 10;
        public const int WRITE_IO_ISSUED_TOTAL_COLUMN_ID = 11;
        public const int WRITE_IO_COMPLETED_TOTAL_COLUMN_ID = 12;
        public const int WRITE_IO_THROTTLED_TOTAL_COLUMN_ID = 13;
        public const int WRITE_BYTES_TOTAL_COLUMN_ID = 14;
        public const int WRITE_IO_STALL_TOTAL_MS_COLUMN_ID = 15;
        public const int WRITE_IO_STALL_QUEUED_MS_COLUMN_ID = 16;
        public const int IO_ISSUE_VIOLATIONS_TOTAL_COLUMN_ID = 17;
        public const int IO_ISSUE_DELAY_TOTAL_MS_COLUMN_ID = 18;
    }
}
