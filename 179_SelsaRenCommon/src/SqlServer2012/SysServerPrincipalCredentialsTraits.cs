using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_principal_credentials] object
    /// </summary>
    public static class SysServerPrincipalCredentialsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_principal_credentials]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-257);
        public const String SCHEMA = "sys";
        public const String NAME = "server_principal_credentials";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Two columns only: principal_id is 1 and credential_id is 2.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for principal_id column of [sys].[server_principal_credentials]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for credential_id column of [sys].[server_principal_credentials]
        /// </summary>
        public const Int32 CREDENTIAL_ID_COLUMN_ID = 2;
    }
}
