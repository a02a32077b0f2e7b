namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAssemblyReferences" />.
    /// </summary>
    public static class SysAssemblyReferencesTraits
    {
        /// <summary>
        /// Equals to "[sys].[assembly_references]"
        /// </summary>
        public const string FULL_NAME = "[sys].[assembly_references]";
        /// <summary>
        /// Equals to -432
        /// </summary>
        public const int ID = -432;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "assembly_references"
        /// </summary>
        public const string NAME = "assembly_references";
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
        public const int REFERENCED_ASSEMBLY_ID_COLUMN_ID = 2;
    }
}
