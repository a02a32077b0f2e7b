namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[system_parameters]
    /// </summary>
	
    public static class SysSystemParametersTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[system_parameters]
        /// </summary>
        public const string FULL_NAME = "[sys].[system_parameters]";

        /// <summary>
        /// -394
        /// </summary>
        public const int ID = -394;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// system_parameters
        /// </summary>
        public const string NAME = "system_parameters";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int NAME_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int PARAMETER_ID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int MAX_LENGTH_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int PRECISION_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int SCALE_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int IS_OUTPUT_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int IS_CURSOR_REF_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int IS_XML_DOCUMENT_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int DEFAULT_VALUE_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 14;

        #endregion
    }
}
