/*
 * Gives catalog metadata for [sys].[parameters] as constants only, with no state and no methods,
 * so callers read the values directly. Its 21 column IDs run from 1 to 21 without gaps, in the
 * order they are declared.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysParametersTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot; it is
        /// a literal, so keep the three strings in step by hand when editing.
        /// </summary>
        public const string FULL_NAME = "[sys].[parameters]";
        public const int ID = -393;
        public const string SCHEMA = "sys";
        public const string NAME = "parameters";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// These are C# const fields, so their values are copied into every assembly that uses
        /// them, and renumbering a column needs those assemblies rebuilt.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PARAMETER_ID_COLUMN_ID = 3;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const int USER_TYPE_ID_COLUMN_ID = 5;
        public const int MAX_LENGTH_COLUMN_ID = 6;
        public const int PRECISION_COLUMN_ID = 7;
        public const int SCALE_COLUMN_ID = 8;
        public const int IS_OUTPUT_COLUMN_ID = 9;
        public const int IS_CURSOR_REF_COLUMN_ID = 10;
        public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;
        public const int IS_XML_DOCUMENT_COLUMN_ID = 12;
        public const int DEFAULT_VALUE_COLUMN_ID = 13;
        public const int XML_COLLECTION_ID_COLUMN_ID = 14;
        public const int IS_READONLY_COLUMN_ID = 15;
        public const int IS_NULLABLE_COLUMN_ID = 16;
        public const int ENCRYPTION_TYPE_COLUMN_ID = 17;
        public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 18;
        public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 19;
        public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 20;
        public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 21;
    }
}
