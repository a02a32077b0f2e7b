/*
 * Public constants identify one "S"-typed catalog object and give the 1-based ordinals of its five
 * columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysguidrefsTraits
    {
        public const string FULL_NAME = "[sys].[sysguidrefs]";
        /// <summary>
        /// 0x4E is decimal 78.
        /// </summary>
        public const int ID = 0x4E;
        public const string SCHEMA = "sys";
        public const string NAME = "sysguidrefs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// ID_COLUMN_ID is 2, not 1, because CLASS takes the first ordinal.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int GUID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
}
