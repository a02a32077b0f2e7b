/*
 * Gives const metadata for sys.server_event_notifications: names, an ID, a type code, kind flags
 * and eleven column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_event_notifications] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerEventNotificationsTraits
    {
        public const string FULL_NAME = "[sys].[server_event_notifications]";

        public const int ID = -233;

        public const string SCHEMA = "sys";
        public const string NAME = "server_event_notifications";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first five positions, NAME through PARENT_ID, match the server triggers traits; from
        /// 6 on the two differ, with CREATE_DATE here against TYPE there.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PARENT_CLASS_COLUMN_ID = 3;
        public const int PARENT_CLASS_DESC_COLUMN_ID = 4;
        public const int PARENT_ID_COLUMN_ID = 5;
        public const int CREATE_DATE_COLUMN_ID = 6;
        public const int MODIFY_DATE_COLUMN_ID = 7;
        public const int SERVICE_NAME_COLUMN_ID = 8;
        public const int BROKER_INSTANCE_COLUMN_ID = 9;
        public const int CREATOR_SID_COLUMN_ID = 10;
        /// <summary>
        /// PRINCIPAL_ID comes last at 11, while the server principals traits give the same name
        /// position 2, so a constant only has meaning within its own class.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 11;
    }

}
