/*
 * Constants identifying the [sys].[sysfilegroups] view and numbering its four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysfilegroupsTraits
    {
        public const string FULL_NAME = "[sys].[sysfilegroups]";
        /// <summary>
        /// Decimal -142, one above sysfiles at -143.
        /// </summary>
        public const int ID = -0000000142;

        public const string SCHEMA = "sys";
        public const string NAME = "sysfilegroups";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// GROUPID is ordinal 1 here but 2 in SysSysfilesTraits, which lists FILEID first.
        /// </summary>
        public const int GROUPID_COLUMN_ID = 1;
        public const int ALLOCPOLICY_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int GROUPNAME_COLUMN_ID = 4;
    }
}
