/*
 * Constants for the server memory dumps view: its name parts, the view type code, four false flags
 * and three column ids.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_server_memory_dumpsTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmServerMemoryDumpsTraits
    {
        public const string FULL_NAME = "[sys].[dm_server_memory_dumps]";
        public const int ID = -588755688;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_memory_dumps";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The three columns are numbered 1, 2 and 3; FILENAME is 1 here but 9 in the server
        /// services traits class.
        /// </summary>
        public const int FILENAME_COLUMN_ID = 1;
        public const int CREATION_TIME_COLUMN_ID = 2;
        public const int SIZE_IN_BYTES_COLUMN_ID = 3;
    }
}
