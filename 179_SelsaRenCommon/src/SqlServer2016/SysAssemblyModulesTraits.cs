namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAssemblyModules" />.
    /// </summary>
    public static class SysAssemblyModulesTraits
    {
        /// <summary>
        /// Equals to "[sys].[assembly_modules]"
        /// </summary>
        public const string FULL_NAME = "[sys].[assembly_modules]";
        /// <summary>
        /// Equals to -417
        /// </summary>
        public const int ID = -417;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "assembly_modules"
        /// </summary>
        public const string NAME = "assembly_modules";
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
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int ASSEMBLY_CLASS_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int ASSEMBLY_METHOD_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 6;
    }
}
