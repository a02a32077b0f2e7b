using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_audit_specification_details] object
    /// </summary>
    public static class SysServerAuditSpecificationDetailsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_audit_specification_details]";
        /// <summary>
        /// A negative system id. It is one above server_audit_specifications (-261), the view these
        /// detail rows belong to; the two must not be swapped.
        /// </summary>
        public const Int32 ID = (Int32)(-262);
        public const String SCHEMA = "sys";
        public const String NAME = "server_audit_specification_details";
        /// <summary>
        /// View type code; the flags below stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 10 are contiguous. server_specification_id (1) is the column that links each
        /// row to server_audit_specifications, where it is also id 1. For example, is_group (10) is
        /// reader ordinal 9 when columns are read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for server_specification_id column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 SERVER_SPECIFICATION_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for audit_action_id column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 AUDIT_ACTION_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for audit_action_name column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 AUDIT_ACTION_NAME_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for class column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 CLASS_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for class_desc column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 CLASS_DESC_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for major_id column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 MAJOR_ID_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for minor_id column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 MINOR_ID_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for audited_principal_id column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 AUDITED_PRINCIPAL_ID_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for audited_result column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 AUDITED_RESULT_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for is_group column of [sys].[server_audit_specification_details]
        /// </summary>
        public const Int32 IS_GROUP_COLUMN_ID = 10;
    }
}
