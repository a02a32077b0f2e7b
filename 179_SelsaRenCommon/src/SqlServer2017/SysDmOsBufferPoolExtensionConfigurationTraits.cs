/*
 * Constants for a five-column system view: its quoted and bare names, a fixed id, ordinals 1 to 5,
 * the V type code and four false flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmOsBufferPoolExtensionConfigurationTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_buffer_pool_extension_configuration]";
        public const int ID = -817648642;

        public const int PATH_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        /// <summary>
        /// STATE and STATE_DESCRIPTION are separate columns at 3 and 4. STATE also sits at 3 in the
        /// threads and dispatchers classes.
        /// </summary>
        public const int STATE_COLUMN_ID = 3;
        public const int STATE_DESCRIPTION_COLUMN_ID = 4;
        public const int CURRENT_SIZE_IN_KB_COLUMN_ID = 5;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_buffer_pool_extension_configuration";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
