/*
 * Constants identifying the [sys].[sysftinds] system table and giving ordinals for its fifteen
 * columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysftindsTraits
    {
        public const string FULL_NAME = "[sys].[sysftinds]";
        /// <summary>
        /// Decimal 25, positive as for every type "S" class.
        /// </summary>
        public const int ID = +0000000025;

        public const string SCHEMA = "sys";
        public const string NAME = "sysftinds";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;
        public const int INDID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int CRTYPE_COLUMN_ID = 4;
        /// <summary>
        /// The CR-prefixed columns occupy ordinals 4 to 10 contiguously; inserting one there would
        /// require renumbering SENSITIVITY_COLUMN_ID through FGID_COLUMN_ID.
        /// </summary>
        public const int CRSTART_COLUMN_ID = 5;
        public const int CREND_COLUMN_ID = 6;
        public const int CRROWS_COLUMN_ID = 7;
        public const int CRERRORS_COLUMN_ID = 8;
        public const int CRSCHVER_COLUMN_ID = 9;
        public const int CRTSNEXT_COLUMN_ID = 10;
        public const int SENSITIVITY_COLUMN_ID = 11;
        public const int BXVTDOCIDUSEBASET_COLUMN_ID = 12;
        public const int BATCHSIZE_COLUMN_ID = 13;
        public const int NEXTDOCID_COLUMN_ID = 14;
        /// <summary>
        /// FGID_COLUMN_ID is 15 here but 1 in SysSysfgfragTraits.
        /// </summary>
        public const int FGID_COLUMN_ID = 15;
    }
}
