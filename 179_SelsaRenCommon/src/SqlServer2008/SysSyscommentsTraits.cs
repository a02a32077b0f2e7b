/*
 * Compile-time constants naming the [sys].[syscomments] view, giving its ID and kind, and
 * numbering its ten columns so callers avoid literal strings and ordinals.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscommentsTraits
    {
        public const string FULL_NAME = "[sys].[syscomments]";
        /// <summary>
        /// C# has no octal literals, so this zero-padded literal is plain decimal -129.
        /// </summary>
        public const int ID = -0000000129;

        public const string SCHEMA = "sys";
        public const string NAME = "syscomments";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals run 1 to 10 with no gaps, in declaration order.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        public const int COLID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int CTEXT_COLUMN_ID = 5;
        public const int TEXTTYPE_COLUMN_ID = 6;
        public const int LANGUAGE_COLUMN_ID = 7;
        public const int ENCRYPTED_COLUMN_ID = 8;
        public const int COMPRESSED_COLUMN_ID = 9;
        public const int TEXT_COLUMN_ID = 10;
    }
}
