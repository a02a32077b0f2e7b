/*
 * Constants identifying the sys.events view and the 1-based positions of its four columns; there
 * is no state or logic.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysEventsTraits {
        
        public const string FULL_NAME = "[sys].[events]";
        public const int ID = -414;
        public const string SCHEMA = "sys";
        public const string NAME = "events";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 4; TYPE_COLUMN_ID 2 is a column position, unlike TYPE above, which is the
        /// object type code.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;
    }
}
