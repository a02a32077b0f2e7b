using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_permissions] object
    /// </summary>
    public static class SysServerPermissionsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_permissions]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-219);
        public const String SCHEMA = "sys";
        public const String NAME = "server_permissions";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 10 are contiguous. class comes first here, before class_desc, which is the
        /// opposite order to securable_classes. grantee (5) precedes grantor (6).
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for class column of [sys].[server_permissions]
        /// </summary>
        public const Int32 CLASS_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for class_desc column of [sys].[server_permissions]
        /// </summary>
        public const Int32 CLASS_DESC_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for major_id column of [sys].[server_permissions]
        /// </summary>
        public const Int32 MAJOR_ID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for minor_id column of [sys].[server_permissions]
        /// </summary>
        public const Int32 MINOR_ID_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for grantee_principal_id column of [sys].[server_permissions]
        /// </summary>
        public const Int32 GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for grantor_principal_id column of [sys].[server_permissions]
        /// </summary>
        public const Int32 GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for type column of [sys].[server_permissions]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for permission_name column of [sys].[server_permissions]
        /// </summary>
        public const Int32 PERMISSION_NAME_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for state column of [sys].[server_permissions]
        /// </summary>
        public const Int32 STATE_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for state_desc column of [sys].[server_permissions]
        /// </summary>
        public const Int32 STATE_DESC_COLUMN_ID = 10;
    }
}
