/*
 * Holds constants for the [sys].[fn_check_object_signatures] function: its names, object ID, type
 * code "IF", classification flags and the positions of its four result columns, numbered 1 to 4.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFnCheckObjectSignaturesTraits
    {
        public const string FULL_NAME = "[sys].[fn_check_object_signatures]";
        public const int ID = -234465429;
        public const string SCHEMA = "sys";
        public const string NAME = "fn_check_object_signatures";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Each value is a 1-based position, so a 0-based reader ordinal is one less; for example,
        /// IS_SIGNED at 3 is ordinal 2.
        /// </summary>
        public const int TYPE_COLUMN_ID = 1;
        public const int ENTITY_ID_COLUMN_ID = 2;
        public const int IS_SIGNED_COLUMN_ID = 3;
        public const int IS_SIGNATURE_VALID_COLUMN_ID = 4;
    }
}
