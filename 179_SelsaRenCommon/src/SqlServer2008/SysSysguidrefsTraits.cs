/*
 * Constants identifying the [sys].[sysguidrefs] system table and numbering its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysguidrefsTraits
    {
        public const string FULL_NAME = "[sys].[sysguidrefs]";
        public const int ID = +0000000078;

        public const string SCHEMA = "sys";
        public const string NAME = "sysguidrefs";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// CLASS, ID and SUBID take ordinals 1 to 3, so ID_COLUMN_ID is 2 here, as in
        /// SysSysconstraintsTraits, but 1 in most other classes that declare it.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int GUID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
    }
}
