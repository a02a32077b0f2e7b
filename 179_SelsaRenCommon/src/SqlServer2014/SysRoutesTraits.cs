/*
 * Describes the sys.routes view through constants that callers read directly: its quoted and split
 * names, an ID, a type code, kind flags and the position of each of its eight columns.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[routes] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysRoutesTraits
    {
        public const string FULL_NAME = "[sys].[routes]";

        public const int ID = -461;

        public const string SCHEMA = "sys";
        public const string NAME = "routes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Positions start at 1 and run without gaps; NAME is column 1 here, whereas the
        /// workload-groups traits put NAME at 2, so read positions only from the class for the
        /// matching view.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int ROUTE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
        public const int BROKER_INSTANCE_COLUMN_ID = 5;
        public const int LIFETIME_COLUMN_ID = 6;
        public const int ADDRESS_COLUMN_ID = 7;
        public const int MIRROR_ADDRESS_COLUMN_ID = 8;
    }

}
