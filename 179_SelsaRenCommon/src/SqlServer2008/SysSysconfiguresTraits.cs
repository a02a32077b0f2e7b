/*
 * Constants identifying the [sys].[sysconfigures] view by name and ID and numbering its four
 * columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysconfiguresTraits
    {
        /// <summary>
        /// FULL_NAME is a separate literal rather than being built from SCHEMA and NAME, so the
        /// three must be edited together to stay in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysconfigures]";
        public const int ID = -0000000196;

        public const string SCHEMA = "sys";
        public const string NAME = "sysconfigures";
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
