/*
 * Describes one SQL Server dynamic management view as compile-time constants: its quoted full
 * name, schema and bare name, an object id, a type code, four kind flags and one ordinal per
 * column, numbered from 1 in column order. Nothing here executes. Because every member is const,
 * the C# compiler copies each value into the code that uses it, so a changed value reaches another
 * assembly only after that assembly is rebuilt.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// FULL_NAME must equal SCHEMA and NAME, each wrapped in square brackets and joined by a dot,
    /// here [sys] plus [dm_broker_connections], so the three members change together.
    /// </summary>
    public static class SysDmBrokerConnectionsTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_broker_connections]";
         /// <summary> View id. </summary>
        public const int ID = -741323372;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_broker_connections";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Unlike its neighbours it has no summary; like them it is false.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run from 1 to 27 with no gap or repeat, so inserting a column means shifting
        /// every later constant by one.
        /// </summary>
        public const int CONNECTION_ID_COLUMN_ID = 1;
        public const int TRANSPORT_STREAM_ID_COLUMN_ID = 2;
        public const int STATE_COLUMN_ID = 3;
        public const int STATE_DESC_COLUMN_ID = 4;
        public const int CONNECT_TIME_COLUMN_ID = 5;
        public const int LOGIN_TIME_COLUMN_ID = 6;
        public const int AUTHENTICATION_METHOD_COLUMN_ID = 7;
        public const int PRINCIPAL_NAME_COLUMN_ID = 8;
        public const int REMOTE_USER_NAME_COLUMN_ID = 9;
        public const int LAST_ACTIVITY_TIME_COLUMN_ID = 10;
        public const int IS_ACCEPT_COLUMN_ID = 11;
        public const int LOGIN_STATE_COLUMN_ID = 12;
        public const int LOGIN_STATE_DESC_COLUMN_ID = 13;
        public const int PEER_CERTIFICATE_ID_COLUMN_ID = 14;
        public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 15;
        public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 16;
        public const int RECEIVES_POSTED_COLUMN_ID = 17;
        public const int IS_RECEIVE_FLOW_CONTROLLED_COLUMN_ID = 18;
        public const int SENDS_POSTED_COLUMN_ID = 19;
        public const int IS_SEND_FLOW_CONTROLLED_COLUMN_ID = 20;
        public const int TOTAL_BYTES_SENT_COLUMN_ID = 21;
        public const int TOTAL_BYTES_RECEIVED_COLUMN_ID = 22;
        public const int TOTAL_FRAGMENTS_SENT_COLUMN_ID = 23;
        public const int TOTAL_FRAGMENTS_RECEIVED_COLUMN_ID = 24;
        public const int TOTAL_SENDS_COLUMN_ID = 25;
        public const int TOTAL_RECEIVES_COLUMN_ID = 26;
        public const int PEER_ARBITRATION_ID_COLUMN_ID = 27;
    }
}
