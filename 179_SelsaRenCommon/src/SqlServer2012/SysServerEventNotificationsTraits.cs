using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_event_notifications] object
    /// </summary>
    public static class SysServerEventNotificationsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_event_notifications]";
        /// <summary>
        /// A negative system object id, embedded in callers at compile time.
        /// </summary>
        public const Int32 ID = (Int32)(-233);
        public const String SCHEMA = "sys";
        public const String NAME = "server_event_notifications";
        /// <summary>
        /// View type code; the flags below stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 11 are contiguous. parent_class, parent_class_desc and parent_id occupy ids 3
        /// to 5, the same positions they have in server_triggers. principal_id is last, at id 11.
        /// For example, creator_sid (10) is reader ordinal 9.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for object_id column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for parent_class column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 PARENT_CLASS_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for parent_class_desc column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 PARENT_CLASS_DESC_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for parent_id column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 PARENT_ID_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for create_date column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 CREATE_DATE_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for modify_date column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for service_name column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 SERVICE_NAME_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for broker_instance column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 BROKER_INSTANCE_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for creator_sid column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 CREATOR_SID_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for principal_id column of [sys].[server_event_notifications]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 11;
    }
}
