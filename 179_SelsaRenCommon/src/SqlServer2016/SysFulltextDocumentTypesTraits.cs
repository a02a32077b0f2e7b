/*
 * Names one SQL Server view and gives its ID, type code, four false flags and five column
 * positions from 1 to 5.
 */
using SelsaRen.Common.SqlServer2016;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFulltextDocumentTypesTraits
    {
#region ENUMS

#endregion

#region CONSTANTS
        public const string FULL_NAME = "[sys].[fulltext_document_types]";
        public const int ID = -104492283;

        public const string SCHEMA = "sys";
        public const string NAME = "fulltext_document_types";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DOCUMENT_TYPE_COLUMN_ID = 1;
        public const int CLASS_ID_COLUMN_ID = 2;
        public const int PATH_COLUMN_ID = 3;
        /// <summary>
        /// VERSION_COLUMN_ID is a column position, 4, not a version number.
        /// </summary>
        public const int VERSION_COLUMN_ID = 4;
        /// <summary>
        /// MANUFACTURER at 5 is the last position.
        /// </summary>
        public const int MANUFACTURER_COLUMN_ID = 5;
#endregion
    }
}
