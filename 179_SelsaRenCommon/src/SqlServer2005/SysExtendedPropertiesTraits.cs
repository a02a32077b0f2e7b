/*
 * Constants naming the sys.extended_properties view and the 1-based positions of its six columns,
 * with no methods or state.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysExtendedPropertiesTraits {
        
        public const string FULL_NAME = "[sys].[extended_properties]";
        public const int ID = -449;
        public const string SCHEMA = "sys";
        /// <summary>
        /// Object name only; NAME_COLUMN_ID 5 below is the position of a column, not this value.
        /// </summary>
        public const string NAME = "extended_properties";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 6 in declaration order.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int MINOR_ID_COLUMN_ID = 4;
        public const int NAME_COLUMN_ID = 5;
        public const int VALUE_COLUMN_ID = 6;
    }
}
