namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAssemblies" />.
    /// </summary>
    public static class SysAssembliesTraits
    {
        /// <summary>
        /// Equals to "[sys].[assemblies]"
        /// </summary>
        public const string FULL_NAME = "[sys].[assemblies]";
        /// <summary>
        /// Equals to -430
        /// </summary>
        public const int ID = -430;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "assemblies"
        /// </summary>
        public const string NAME = "assemblies";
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
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int CLR_NAME_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int PERMISSION_SET_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int PERMISSION_SET_DESC_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int IS_VISIBLE_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int CREATE_DATE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int MODIFY_DATE_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int IS_USER_DEFINED_COLUMN_ID = 10;
    }
}
