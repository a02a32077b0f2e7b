/*
 * Holds constant metadata for sys.dm_os_buffer_descriptors: its quoted name, schema, fixed id,
 * view type code, flags and the 1-based positions of its nine columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Data.SqlClient;
namespace SelsaRen.Common.SqlServer2005
{
    // Sys.dm_os_buffer_descriptors
    public static class SysDmOsBufferDescriptorsTraits
    {
        #region meta information

        public const string FULL_NAME = "[sys].[dm_os_buffer_descriptors]";
        public const int ID = -330796626;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_buffer_descriptors";
        /// <summary>
        /// "V" is the view type code.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 9 run in column order. DATABASE_ID, FILE_ID and PAGE_ID fill positions 1
        /// to 3, and IS_MODIFIED_COLUMN_ID 9 is ordinal 8 in a 0-based reader over all columns.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int PAGE_ID_COLUMN_ID = 3;
        public const int PAGE_LEVEL_COLUMN_ID = 4;
        public const int ALLOCATION_UNIT_ID_COLUMN_ID = 5;
        public const int PAGE_TYPE_COLUMN_ID = 6;
        public const int ROW_COUNT_COLUMN_ID = 7;
        public const int FREE_SPACE_IN_BYTES_COLUMN_ID = 8;
        public const int IS_MODIFIED_COLUMN_ID = 9;

        #endregion
    }
}
