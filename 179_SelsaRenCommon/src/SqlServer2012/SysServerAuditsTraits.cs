using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_audits] object
    /// </summary>
    public static class SysServerAuditsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_audits]";
        /// <summary>
        /// A negative system id. Callers carry a compiled-in copy.
        /// </summary>
        public const Int32 ID = (Int32)(-259);
        public const String SCHEMA = "sys";
        public const String NAME = "server_audits";
        /// <summary>
        /// View type code; the four flags must remain false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 13 are contiguous and match ids 1 to 13 of server_file_audits, which adds file
        /// columns from id 14 onward. Shared readers can rely on that overlap only up to id 13.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for audit_id column of [sys].[server_audits]
        /// </summary>
        public const Int32 AUDIT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for name column of [sys].[server_audits]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for audit_guid column of [sys].[server_audits]
        /// </summary>
        public const Int32 AUDIT_GUID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for create_date column of [sys].[server_audits]
        /// </summary>
        public const Int32 CREATE_DATE_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for modify_date column of [sys].[server_audits]
        /// </summary>
        public const Int32 MODIFY_DATE_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for principal_id column of [sys].[server_audits]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for type column of [sys].[server_audits]
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for type_desc column of [sys].[server_audits]
        /// </summary>
        public const Int32 TYPE_DESC_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for on_failure column of [sys].[server_audits]
        /// </summary>
        public const Int32 ON_FAILURE_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for on_failure_desc column of [sys].[server_audits]
        /// </summary>
        public const Int32 ON_FAILURE_DESC_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for is_state_enabled column of [sys].[server_audits]
        /// </summary>
        public const Int32 IS_STATE_ENABLED_COLUMN_ID = 11;

        /// <summary>
        /// Column ID for queue_delay column of [sys].[server_audits]
        /// </summary>
        public const Int32 QUEUE_DELAY_COLUMN_ID = 12;

        /// <summary>
        /// Column ID for predicate column of [sys].[server_audits]
        /// </summary>
        public const Int32 PREDICATE_COLUMN_ID = 13;
    }
}
