/*
 * Compile-time constants for the sys.endpoints view: its names, id, type code, four false flags
 * and the 1-based positions of its ten columns.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysEndpointsTraits {
        
        public const string FULL_NAME = "[sys].[endpoints]";
        public const int ID = -226;
        public const string SCHEMA = "sys";
        /// <summary>
        /// The view's own name; NAME_COLUMN_ID below is a column position, not this string.
        /// </summary>
        public const string NAME = "endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 10 in order, so IS_ADMIN_ENDPOINT_COLUMN_ID 10 is zero-based ordinal 9.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
    }
}
