using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_role_members] object
    /// </summary>
    public static class SysServerRoleMembersTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_role_members]";
        /// <summary>
        /// A negative system id, compiled into callers.
        /// </summary>
        public const Int32 ID = (Int32)(-218);
        public const String SCHEMA = "sys";
        public const String NAME = "server_role_members";
        /// <summary>
        /// View type code; the flags stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Two columns: the role comes first at id 1 and the member second at id 2. Swapping them
        /// would reverse membership.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for role_principal_id column of [sys].[server_role_members]
        /// </summary>
        public const Int32 ROLE_PRINCIPAL_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for member_principal_id column of [sys].[server_role_members]
        /// </summary>
        public const Int32 MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
    }
}
