namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAllParameters" />.
    /// </summary>
    public static class SysAllParametersTraits
    {
        /// <summary>
        /// Equals to "[sys].[all_parameters]"
        /// </summary>
        public const string FULL_NAME = "[sys].[all_parameters]";
        /// <summary>
        /// Equals to -104
        /// </summary>
        public const int ID = -104;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "all_parameters"
        /// </summary>
        public const string NAME = "all_parameters";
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
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int PARAMETER_ID_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int MAX_LENGTH_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int PRECISION_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int SCALE_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int IS_OUTPUT_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int IS_CURSOR_REF_COLUMN_ID = 10;
        /// <summary>
        /// Equals to 11
        /// </summary>
        public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;
        /// <summary>
        /// Equals to 12
        /// </summary>
        public const int IS_XML_DOCUMENT_COLUMN_ID = 12;
        /// <summary>
        /// Equals to 13
        /// </summary>
        public const int DEFAULT_VALUE_COLUMN_ID = 13;
        /// <summary>
        /// Equals to 14
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 14;
        /// <summary>
        /// Equals to 15
        /// </summary>
        public const int IS_READONLY_COLUMN_ID = 15;
        /// <summary>
        /// Equals to 16
        /// </summary>
        public const int IS_NULLABLE_COLUMN_ID = 16;
        /// <summary>
        /// Equals to 17
        /// </summary>
        public const int ENCRYPTION_TYPE_COLUMN_ID = 17;
        /// <summary>
        /// Equals to 18
        /// </summary>
        public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 18;
        /// <summary>
        /// Equals to 19
        /// </summary>
        public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 19;
        /// <summary>
        /// Equals to 20
        /// </summary>
        public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 20;
        /// <summary>
        /// Equals to 21
        /// </summary>
        public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 21;
    }
}
