using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_audit_specifications] object
    /// </summary>
    public static class SysServerAuditSpecificationsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_audit_specifications]";
        /// <summary>
        /// A negative system id, distinct from the details view's -262.
        /// </summary>
        public const Int32 ID = (Int32)(-261);
        public const String SCHEMA = "sys";
        public const String NAME = "server_audit_specifications";
        /// <summary>
        /// View type code; the four flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 6 are contiguous. audit_guid is id 5 here but id 3 in server_audits, so resolve
        /// it per view.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for server_specification_id column of [sys].[server_audit_specifications]
        /// </summary>
        public const Int32 SERVER_SPECIFICATION_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for name column of [sys].[server_audit_specifications]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for create_date column of [sys].[server_audit_specifications]
        /// </summary>
        public const Int32 CREATE_DATE_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for modify_date column of [sys].[server_audit_specifications]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for audit_guid column of [sys].[server_audit_specifications]
        /// </summary>
        public const Int32 AUDIT_GUID_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for is_state_enabled column of [sys].[server_audit_specifications]
        /// </summary>
        public const Int32 IS_STATE_ENABLED_COLUMN_ID = 6;
    }
}
