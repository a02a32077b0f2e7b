/*
 * Constants for sys.fn_check_object_signatures: names, an id, the type code IF, four flags and the
 * positions 1 to 4 of its result columns.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysFnCheckObjectSignaturesTraits {
        
        public const string FULL_NAME = "[sys].[fn_check_object_signatures]";
        public const int ID = -234465429;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_check_object_signatures";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// TYPE_COLUMN_ID is a column position, distinct from the TYPE code above; ids run 1 to 4.
        /// </summary>
        public const int TYPE_COLUMN_ID = 1;
        public const int ENTITY_ID_COLUMN_ID = 2;
        public const int IS_SIGNED_COLUMN_ID = 3;
        public const int IS_SIGNATURE_VALID_COLUMN_ID = 4;
    }
}
