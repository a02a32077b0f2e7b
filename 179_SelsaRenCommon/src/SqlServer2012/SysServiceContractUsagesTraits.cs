using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[service_contract_usages] object
    /// </summary>
    public static class SysServiceContractUsagesTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[service_contract_usages]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-445);
        public const String SCHEMA = "sys";
        public const String NAME = "service_contract_usages";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Two columns: service_id is 1 and service_contract_id is 2. The contract id sits at 1 in
        /// the message-usages view but at 2 here.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for service_id column of [sys].[service_contract_usages]
        /// </summary>
        public const Int32 SERVICE_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for service_contract_id column of [sys].[service_contract_usages]
        /// </summary>
        public const Int32 SERVICE_CONTRACT_ID_COLUMN_ID = 2;
    }
}
