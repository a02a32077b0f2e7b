/*
 * Constants naming sys.fn_builtin_permissions, its type code IF and the 1-based positions of the
 * six columns it returns; the class holds values only.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysFnBuiltinPermissionsTraits {
        
        /// <summary>
        /// Bracketed SCHEMA and NAME with no argument list; the three strings must be kept in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[fn_builtin_permissions]";
        public const int ID = -413116802;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_builtin_permissions";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 6 without gaps, in declaration order.
        /// </summary>
        public const int CLASS_DESC_COLUMN_ID = 1;
        public const int PERMISSION_NAME_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int COVERING_PERMISSION_NAME_COLUMN_ID = 4;
        public const int PARENT_CLASS_DESC_COLUMN_ID = 5;
        public const int PARENT_COVERING_PERMISSION_NAME_COLUMN_ID = 6;
    }
}
