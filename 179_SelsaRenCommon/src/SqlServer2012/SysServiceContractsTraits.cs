using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[service_contracts] object
    /// </summary>
    public static class SysServiceContractsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[service_contracts]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-442);
        public const String SCHEMA = "sys";
        public const String NAME = "service_contracts";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 3 are contiguous. service_contract_id is id 2 here, the same position it has in
        /// service_contract_usages.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[service_contracts]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for service_contract_id column of [sys].[service_contracts]
        /// </summary>
        public const Int32 SERVICE_CONTRACT_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for principal_id column of [sys].[service_contracts]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
    }
}
