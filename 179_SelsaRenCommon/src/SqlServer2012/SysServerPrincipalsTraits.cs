using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_principals] object
    /// </summary>
    public static class SysServerPrincipalsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_principals]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-217);
        public const String SCHEMA = "sys";
        public const String NAME = "server_principals";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 13 are contiguous. credential_id is id 11 here but id 2 in
        /// server_principal_credentials. For example, is_fixed_role (13) is reader ordinal 12 when
        /// columns are read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[server_principals]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for principal_id column of [sys].[server_principals]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for sid column of [sys].[server_principals]
        /// </summary>
        public const Int32 SID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for type column of [sys].[server_principals]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for type_desc column of [sys].[server_principals]
        /// </summary>
        public const Int32 TYPE_DESC_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for is_disabled column of [sys].[server_principals]
        /// </summary>
        public const Int32 IS_DISABLED_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for create_date column of [sys].[server_principals]
        /// </summary>
        public const Int32 CREATE_DATE_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for modify_date column of [sys].[server_principals]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for default_database_name column of [sys].[server_principals]
        /// </summary>
        public const Int32 DEFAULT_DATABASE_NAME_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for default_language_name column of [sys].[server_principals]
        /// </summary>
        public const Int32 DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for credential_id column of [sys].[server_principals]
        /// </summary>
        public const Int32 CREDENTIAL_ID_COLUMN_ID = 11;

        /// <summary>
        /// Column ID for owning_principal_id column of [sys].[server_principals]
        /// </summary>
        public const Int32 OWNING_PRINCIPAL_ID_COLUMN_ID = 12;

        /// <summary>
        /// Column ID for is_fixed_role column of [sys].[server_principals]
        /// </summary>
        public const Int32 IS_FIXED_ROLE_COLUMN_ID = 13;
    }
}
