using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_os_buffer_pool_extension_configuration]
    /// </summary>
    public static class SysDmOsBufferPoolExtensionConfigurationTraits
    {
        /// <summary>
        /// [sys].[dm_os_buffer_pool_extension_configuration] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_buffer_pool_extension_configuration]";
        /// <summary>
        /// [sys].[dm_os_buffer_pool_extension_configuration] ID.
        /// </summary>
        public const int ID = -817648642;
        /// <summary>
        /// [sys].[dm_os_buffer_pool_extension_configuration] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_os_buffer_pool_extension_configuration.
        /// </summary>
        public const string NAME = "dm_os_buffer_pool_extension_configuration";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// path.
        /// </summary>
        public const int PATH_COLUMN_ID = 1;
        /// <summary>
        /// file_id.
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 2;
        /// <summary>
        /// state.
        /// </summary>
        public const int STATE_COLUMN_ID = 3;
        /// <summary>
        /// state_description.
        /// </summary>
        public const int STATE_DESCRIPTION_COLUMN_ID = 4;
        /// <summary>
        /// current_size_in_kb.
        /// </summary>
        public const int CURRENT_SIZE_IN_KB_COLUMN_ID = 5;
    }
}
