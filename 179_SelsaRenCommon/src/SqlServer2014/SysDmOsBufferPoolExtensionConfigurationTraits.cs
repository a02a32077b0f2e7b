namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Contains static metadata for [sys].[dm_os_buffer_pool_extension_configuration] table
    /// </summary>
    public static class SysDmOsBufferPoolExtensionConfigurationTraits
    {
        /// <summary>
        /// Table full name
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_os_buffer_pool_extension_configuration]";
        /// <summary>
        /// Negative system object id. Its TYPE is "V". Because it is a const, callers must be
        /// recompiled when it changes.
        /// </summary>
        public const int ID = -817648642;
        /// <summary>
        /// Schema name
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Table name
        /// </summary>
        public const string NAME = "dm_os_buffer_pool_extension_configuration";
        /// <summary>
        /// Object type
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Is system table
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is SQL table
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Is fake table
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Is table valued function
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Five 1-based columns. The text column here is STATE_DESCRIPTION rather than STATE_DESC,
        /// and it sits at the code id plus one: 3 and 4.
        /// </summary>
        public const int PATH_COLUMN_ID = 1;
        public const int FILE_ID_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int STATE_DESCRIPTION_COLUMN_ID = 4;
        public const int CURRENT_SIZE_IN_KB_COLUMN_ID = 5;
    }
}
