/*
 * Constants for the TCP listener states view: its name parts, the view type code, four false flags
 * and nine column ids running 1 to 9 without gaps.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tcp_listener_statesTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTcpListenerStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_tcp_listener_states]";
        public const int ID = -465074339;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tcp_listener_states";
        /// <summary>
        /// This class-level TYPE is the object's type code. It is unrelated to TYPE_COLUMN_ID
        /// below, which numbers a column of the view.
        /// </summary>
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
        /// Column 5; its companion TYPE_DESC follows at 6, and the state pair takes 7 and 8.
        /// </summary>
        public const int TYPE_COLUMN_ID = 5;
        public const int TYPE_DESC_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
        public const int STATE_DESC_COLUMN_ID = 8;
        public const int START_TIME_COLUMN_ID = 9;
    }
}
