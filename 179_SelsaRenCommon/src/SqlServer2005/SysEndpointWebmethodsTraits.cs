/*
 * Constants naming the sys.endpoint_webmethods view and the 1-based positions of its eight
 * columns; nothing here runs, and callers only read the values.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysEndpointWebmethodsTraits {
        
        public const string FULL_NAME = "[sys].[endpoint_webmethods]";
        /// <summary>
        /// A small negative literal, stored as given rather than derived from the name.
        /// </summary>
        public const int ID = -232;
        public const string SCHEMA = "sys";
        public const string NAME = "endpoint_webmethods";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 8; each *_DESC column follows the column it is named after, e.g.
        /// RESULT_SCHEMA 5 then RESULT_SCHEMA_DESC 6.
        /// </summary>
        public const int ENDPOINT_ID_COLUMN_ID = 1;
        public const int NAMESPACE_COLUMN_ID = 2;
        public const int METHOD_ALIAS_COLUMN_ID = 3;
        public const int OBJECT_NAME_COLUMN_ID = 4;
        public const int RESULT_SCHEMA_COLUMN_ID = 5;
        public const int RESULT_SCHEMA_DESC_COLUMN_ID = 6;
        public const int RESULT_FORMAT_COLUMN_ID = 7;
        public const int RESULT_FORMAT_DESC_COLUMN_ID = 8;
    }
}
