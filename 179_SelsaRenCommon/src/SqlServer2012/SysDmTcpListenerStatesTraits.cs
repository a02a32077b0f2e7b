/*
 * Names the sys.dm_tcp_listener_states view and numbers its nine columns 1 to 9.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmTcpListenerStatesTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_tcp_listener_states]";
        public const int ID = -465074339;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tcp_listener_states";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int LISTENER_ID_COLUMN_ID = 1;
        public const int IP_ADDRESS_COLUMN_ID = 2;
        public const int IS_IPV4_COLUMN_ID = 3;
        public const int PORT_COLUMN_ID = 4;
        /// <summary>
        /// TYPE_COLUMN_ID (5) is a column number. It is unrelated to the class-level TYPE constant,
        /// which holds the object-type code V.
        /// </summary>
        public const int TYPE_COLUMN_ID = 5;
        public const int TYPE_DESC_COLUMN_ID = 6;
        /// <summary>
        /// Like TYPE, STATE at 7 is followed by its _DESC column at 8.
        /// </summary>
        public const int STATE_COLUMN_ID = 7;
        public const int STATE_DESC_COLUMN_ID = 8;
        public const int START_TIME_COLUMN_ID = 9;
    }
}
