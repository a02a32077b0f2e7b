/*
 * Compile-time constants for the sys.filegroups view: names, id, type code, four false flags and
 * the 1-based positions of its eight columns.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysFilegroupsTraits {
        
        /// <summary>
        /// Bracketed SCHEMA and NAME; the literals are separate and must agree.
        /// </summary>
        public const string FULL_NAME = "[sys].[filegroups]";
        public const int ID = -437;
        public const string SCHEMA = "sys";
        public const string NAME = "filegroups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 8, so IS_READ_ONLY_COLUMN_ID 8 is zero-based ordinal 7.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int DATA_SPACE_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int IS_DEFAULT_COLUMN_ID = 5;
        public const int FILEGROUP_GUID_COLUMN_ID = 6;
        public const int LOG_FILEGROUP_ID_COLUMN_ID = 7;
        public const int IS_READ_ONLY_COLUMN_ID = 8;
    }
}
