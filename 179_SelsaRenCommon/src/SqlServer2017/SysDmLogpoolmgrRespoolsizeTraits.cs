/*
 * Constants for a four-column system object of type IF: its quoted and bare names, a fixed id,
 * ordinals 1 to 4, the type code and four flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogpoolmgrRespoolsizeTraits
    {
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_respoolsize]";
        public const int ID = -343710968;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        public const int RESOURCE_POOL_ID_COLUMN_ID = 3;
        /// <summary>
        /// SIZE is 4 here but 5 in both the privatecachebuffers and sharedcachebuffers classes.
        /// </summary>
        public const int SIZE_COLUMN_ID = 4;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logpoolmgr_respoolsize";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
