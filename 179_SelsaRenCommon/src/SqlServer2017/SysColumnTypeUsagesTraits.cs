namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Names sys.column_type_usages and numbers its three columns 1 to 3.
    /// </summary>
    public static class SysColumnTypeUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_type_usages]";
        public const int ID = -479;
        public const string SCHEMA = "sys";
        public const string NAME = "column_type_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// OBJECT_ID and COLUMN_ID are 1 and 2, as in SysColumnXmlSchemaCollectionUsagesTraits.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int USER_TYPE_ID_COLUMN_ID = 3;
    }
}
