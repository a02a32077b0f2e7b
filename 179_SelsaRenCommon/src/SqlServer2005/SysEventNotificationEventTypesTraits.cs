/*
 * Constants naming the sys.event_notification_event_types view and the positions 1 and 2 of its
 * two columns, with no behaviour.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysEventNotificationEventTypesTraits {
        
        public const string FULL_NAME = "[sys].[event_notification_event_types]";
        public const int ID = -570928251;
        public const string SCHEMA = "sys";
        public const string NAME = "event_notification_event_types";
        /// <summary>
        /// TYPE is the object's type code, while TYPE_COLUMN_ID below is the position of a column
        /// that is also named type.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TYPE_COLUMN_ID = 1;
        public const int TYPE_NAME_COLUMN_ID = 2;
    }
}
