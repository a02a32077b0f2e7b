/*
 * Constants identifying the [sys].[syscurconfigs] view and numbering its four columns, which use
 * the same names and ordinals as SysSysconfiguresTraits.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscurconfigsTraits
    {
        public const string FULL_NAME = "[sys].[syscurconfigs]";
        /// <summary>
        /// Decimal -197, one below the sysconfigures view ID of -196.
        /// </summary>
        public const int ID = -0000000197;

        public const string SCHEMA = "sys";
        public const string NAME = "syscurconfigs";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const int VALUE_COLUMN_ID = 1;
        public const int CONFIG_COLUMN_ID = 2;
        public const int COMMENT_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
    }
}
