using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[service_contract_message_usages] object
    /// </summary>
    public static class SysServiceContractMessageUsagesTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[service_contract_message_usages]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-443);
        public const String SCHEMA = "sys";
        public const String NAME = "service_contract_message_usages";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 4 are contiguous. The contract and message type at 1 and 2 form each row's
        /// pair, and the two direction flags follow at 3 and 4.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for service_contract_id column of [sys].[service_contract_message_usages]
        /// </summary>
        public const Int32 SERVICE_CONTRACT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for message_type_id column of [sys].[service_contract_message_usages]
        /// </summary>
        public const Int32 MESSAGE_TYPE_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for is_sent_by_initiator column of [sys].[service_contract_message_usages]
        /// </summary>
        public const Int32 IS_SENT_BY_INITIATOR_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for is_sent_by_target column of [sys].[service_contract_message_usages]
        /// </summary>
        public const Int32 IS_SENT_BY_TARGET_COLUMN_ID = 4;
    }
}
