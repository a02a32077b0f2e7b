/*
 * Holds constants for the sys.all_parameters view: bracketed full name, schema, name, a negative
 * ID, the view type code, four flags and the 1-based positions of its fourteen columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysAllParametersTraits
    {
        public const string FULL_NAME = "[sys].[all_parameters]";

        public const int ID = -104;

        public const string SCHEMA = "sys";

        public const string NAME = "all_parameters";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The column order differs from SysAllObjectsTraits. OBJECT_ID is 1 here but 2 there, and
        /// NAME is 2 here but 1 there, so each constant matches only its own class.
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
    }
}
