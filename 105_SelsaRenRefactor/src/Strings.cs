/*
 * Holds the message keys passed to exceptions for invalid data types and names; each value equals
 * its own field name.
 */
namespace SelsaRen.Refactor
{
    static class Strings
    {
        public static string InvalidDataType = "InvalidDataType";

        public static string NameInvalidBecauseEmpty = "NameInvalidBecauseEmpty";
    
        public static string NameCannotBeginWith = "NameCannotBeginWith";

        public static string NameInvalidBecause128Chars = "NameInvalidBecause128Chars";

        public static string NameContainsIllegalCharacters = "NameContainsIllegalCharacters";
    }
}
