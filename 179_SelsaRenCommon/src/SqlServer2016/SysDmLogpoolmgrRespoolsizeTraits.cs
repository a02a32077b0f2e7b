using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpoolmgr_respoolsize]
    /// </summary>
    public static class SysDmLogpoolmgrRespoolsizeTraits
    {
        /// <summary>
        /// [sys].[dm_logpoolmgr_respoolsize] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_respoolsize]";
        /// <summary>
        /// [sys].[dm_logpoolmgr_respoolsize] ID.
        /// </summary>
        public const int ID = -343710968;
        /// <summary>
        /// [sys].[dm_logpoolmgr_respoolsize] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpoolmgr_respoolsize.
        /// </summary>
        public const string NAME = "dm_logpoolmgr_respoolsize";
        /// <summary>
        /// IF.
        /// </summary>
        public const string TYPE = "IF";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// database_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// recovery_unit_id.
        /// </summary>
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        /// <summary>
        /// resource_pool_id.
        /// </summary>
        public const int RESOURCE_POOL_ID_COLUMN_ID = 3;
        /// <summary>
        /// size.
        /// </summary>
        public const int SIZE_COLUMN_ID = 4;
    }
}
