/*
 * Gives callers the const description of sys.selective_xml_index_paths: its full, schema and
 * object names, an ID, a type code, object-kind flags and the 1-based positions of twenty columns.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[selective_xml_index_paths] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysSelectiveXmlIndexPathsTraits
    {
        public const string FULL_NAME = "[sys].[selective_xml_index_paths]";

        /// <summary>
        /// Negative, like every ID in these traits classes, and distinct from the others, including
        /// the namespaces traits' -550.
        /// </summary>
        public const int ID = -549;

        public const string SCHEMA = "sys";
        public const string NAME = "selective_xml_index_paths";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns run from 1 to 20 without gaps; a caller needing a zero-based ordinal subtracts
        /// one, so PATH_COLUMN_ID 4 becomes 3.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int PATH_ID_COLUMN_ID = 3;
        public const int PATH_COLUMN_ID = 4;
        public const int NAME_COLUMN_ID = 5;
        /// <summary>
        /// PATH_TYPE and PATH_TYPE_DESC sit side by side at 6 and 7, code first, as in most code
        /// and description pairs in these classes.
        /// </summary>
        public const int PATH_TYPE_COLUMN_ID = 6;
        public const int PATH_TYPE_DESC_COLUMN_ID = 7;
        public const int XML_COMPONENT_ID_COLUMN_ID = 8;
        public const int XQUERY_TYPE_DESCRIPTION_COLUMN_ID = 9;
        public const int IS_XQUERY_TYPE_INFERRED_COLUMN_ID = 10;
        public const int XQUERY_MAX_LENGTH_COLUMN_ID = 11;
        public const int IS_XQUERY_MAX_LENGTH_INFERRED_COLUMN_ID = 12;
        public const int IS_NODE_COLUMN_ID = 13;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 14;
        public const int USER_TYPE_ID_COLUMN_ID = 15;
        public const int MAX_LENGTH_COLUMN_ID = 16;
        public const int PRECISION_COLUMN_ID = 17;
        public const int SCALE_COLUMN_ID = 18;
        public const int COLLATION_NAME_COLUMN_ID = 19;
        public const int IS_SINGLETON_COLUMN_ID = 20;
    }

}
