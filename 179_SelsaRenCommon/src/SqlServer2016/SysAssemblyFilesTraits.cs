namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAssemblyFiles" />.
    /// </summary>
    public static class SysAssemblyFilesTraits
    {
        /// <summary>
        /// Equals to "[sys].[assembly_files]"
        /// </summary>
        public const string FULL_NAME = "[sys].[assembly_files]";
        /// <summary>
        /// Equals to -431
        /// </summary>
        public const int ID = -431;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "assembly_files"
        /// </summary>
        public const string NAME = "assembly_files";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int FILE_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int CONTENT_COLUMN_ID = 4;
    }
}
