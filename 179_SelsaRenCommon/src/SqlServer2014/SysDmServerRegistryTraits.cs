/*
 * Constants for the server registry view, naming it and numbering its three columns; nothing here
 * has behaviour.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_server_registryTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmServerRegistryTraits
    {
        /// <summary>
        /// Literal copy of SCHEMA and NAME in brackets; the two parts and this string must be
        /// edited together.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_server_registry]";
        public const int ID = -732648222;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_server_registry";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Columns run 1 to 3: key, value name and value data, in that order.
        /// </summary>
        public const int REGISTRY_KEY_COLUMN_ID = 1;
        public const int VALUE_NAME_COLUMN_ID = 2;
        public const int VALUE_DATA_COLUMN_ID = 3;
    }
}
