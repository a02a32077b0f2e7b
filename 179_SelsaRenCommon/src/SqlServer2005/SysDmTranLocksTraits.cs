/*
 * Compile-time constants for the sys.dm_tran_locks view: its names, id, type code, flags and the
 * 1-based positions of its 19 columns, with no state or behaviour of their own.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranLocksTraits {
        
        /// <summary>
        /// Equal to "[" + SCHEMA + "].[" + NAME + "]"; keep them in step when editing.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_tran_locks]";
        public const int ID = -214867882;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_locks";
        /// <summary>
        /// V marks a view in SQL Server's object type codes.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids 1 to 19 in declaration order; the resource_ columns take 1 to 6 and the request_
        /// columns 7 to 18.
        /// </summary>
        public const int RESOURCE_TYPE_COLUMN_ID = 1;
        public const int RESOURCE_SUBTYPE_COLUMN_ID = 2;
        public const int RESOURCE_DATABASE_ID_COLUMN_ID = 3;
        public const int RESOURCE_DESCRIPTION_COLUMN_ID = 4;
        public const int RESOURCE_ASSOCIATED_ENTITY_ID_COLUMN_ID = 5;
        public const int RESOURCE_LOCK_PARTITION_COLUMN_ID = 6;
        public const int REQUEST_MODE_COLUMN_ID = 7;
        public const int REQUEST_TYPE_COLUMN_ID = 8;
        public const int REQUEST_STATUS_COLUMN_ID = 9;
        public const int REQUEST_REFERENCE_COUNT_COLUMN_ID = 10;
        public const int REQUEST_LIFETIME_COLUMN_ID = 11;
        public const int REQUEST_SESSION_ID_COLUMN_ID = 12;
        public const int REQUEST_EXEC_CONTEXT_ID_COLUMN_ID = 13;
        public const int REQUEST_REQUEST_ID_COLUMN_ID = 14;
        public const int REQUEST_OWNER_TYPE_COLUMN_ID = 15;
        public const int REQUEST_OWNER_ID_COLUMN_ID = 16;
        public const int REQUEST_OWNER_GUID_COLUMN_ID = 17;
        public const int REQUEST_OWNER_LOCKSPACE_ID_COLUMN_ID = 18;
        /// <summary>
        /// The highest id, 19, so this view is described as having 19 columns.
        /// </summary>
        public const int LOCK_OWNER_ADDRESS_COLUMN_ID = 19;
    }
}
