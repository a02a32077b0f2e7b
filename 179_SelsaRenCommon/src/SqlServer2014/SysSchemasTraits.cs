/*
 * Holds const metadata for sys.schemas: names, ID, type code, object-kind flags and the 1-based
 * positions of its three columns.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[schemas] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysSchemasTraits
    {
        /// <summary>
        /// Repeats SCHEMA and NAME in brackets as a separate literal, so all three must be edited
        /// together.
        /// </summary>
        public const string FULL_NAME = "[sys].[schemas]";

        public const int ID = -425;

        public const string SCHEMA = "sys";
        public const string NAME = "schemas";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int SCHEMA_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
    }

}
