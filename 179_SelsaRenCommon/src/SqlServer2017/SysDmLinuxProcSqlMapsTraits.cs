/*
 * Describes the six-column system view named below with compile-time constants: its quoted and
 * bare names, a fixed id, 1-based column ordinals 1 to 6, the V (view) type code and four false
 * classification flags, all read through the static type name.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLinuxProcSqlMapsTraits
    {
        public const string FULL_NAME = "[sys].[dm_linux_proc_sql_maps]";
        public const int ID = -736807764;

        public const int ADDRESS_COLUMN_ID = 1;
        public const int PERMS_COLUMN_ID = 2;
        public const int OFFSET_COLUMN_ID = 3;
        public const int DEV_COLUMN_ID = 4;
        public const int INODE_COLUMN_ID = 5;
        public const int PATHNAME_COLUMN_ID = 6;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_linux_proc_sql_maps";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
