/*
 * Holds constants for the sys.backup_devices view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and positions 1 through 4 of its columns, namely NAME, TYPE,
 * TYPE_DESC and PHYSICAL_NAME.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysBackupDevicesTraits
    {
        public const string FULL_NAME = "[sys].[backup_devices]";

        public const int ID = -215;

        public const string SCHEMA = "sys";

        public const string NAME = "backup_devices";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;

        public const int TYPE_COLUMN_ID = 2;

        public const int TYPE_DESC_COLUMN_ID = 3;

        public const int PHYSICAL_NAME_COLUMN_ID = 4;
    }
}
