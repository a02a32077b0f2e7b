/*
 * Identity constants for sys.dm_server_registry, plus numbers 1 to 3 for its three columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmServerRegistryTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_server_registry]";
        /// <summary>
        /// A fixed literal. Nothing in this class derives it from SCHEMA or NAME.
        /// </summary>
        public const int ID = -732648222;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_registry";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int REGISTRY_KEY_COLUMN_ID = 1;
        public const int VALUE_NAME_COLUMN_ID = 2;
        public const int VALUE_DATA_COLUMN_ID = 3;
    }
}
