/*
 * Decides whether a default-value string is acceptable literal text for a character or text
 * parameter. CheckTextType accepts NULL in any letter case, a string quoted with brackets, double
 * quotes, single quotes or N'…', or an identifier as StringHelper judges it. CheckCharType accepts
 * the same and also plain decimal numbers and 0x hexadecimal numbers, but rejects a leading plus
 * sign. ExtractQuotedString reports whether the text is quoted and strips the quotes through its
 * ref argument.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation
{
    using System;
    using System.Globalization;
    using Helpers;

    internal static class DataTypesChecks
    {
        private const string NULL_VALUE = "NULL";
        private const string NEGATIVE_SIGN = "-";
        private const string POSITIVE_SIGN = "+";
        private const string POSITIVE_HEX_PREFIX = "0x";
        private const string NEGATIVE_HEX_PREFIX = "-0x";

        public static bool CheckCharType(string value)
        {
            if (IsNull(value))
            {
                return true;
            }

            if (ExtractQuotedString(ref value))
            {
                return true;
            }

            if (StringHelper.IsIdentifier(value))
            {
                return true;
            }

            // Needed because the number parse below allows a leading sign: "+5" would otherwise
            // pass, while "-5" still reaches the number check.
            if (value.StartsWith(POSITIVE_SIGN, StringComparison.Ordinal))
            {
                return false;
            }

            return IsCharNumber(value);
        }

        public static bool CheckTextType(string value)
        {
            return IsNull(value)
                   || ExtractQuotedString(ref value)
                   || StringHelper.IsIdentifier(value);
        }

        private static bool IsNull(string text)
        {
            return StringHelper.CaseInsensitiveEqualsString(text, NULL_VALUE);
        }

        private static bool ExtractQuotedString(ref string input)
        {
            // A bracketed value needs no length guard, since one character cannot both start with
            // "[" and end with "]"; "[]" yields an empty string.
            if (input.StartsWith("[", StringComparison.Ordinal)
                && input.EndsWith("]", StringComparison.Ordinal))
            {
                input = input.Substring(1, input.Length - 2);
                return true;
            }

            // The length guard stops a lone double quote, which both starts and ends with the
            // quote, from being taken as a quoted string.
            if (input.Length > 1
                && input.StartsWith("\"", StringComparison.Ordinal)
                && input.EndsWith("\"", StringComparison.Ordinal))
            {
                input = input.Substring(1, input.Length - 2);
                return true;
            }

            if (input.EndsWith("'", StringComparison.Ordinal))
            {
                // Length must exceed 2: "N'" alone ends with a quote, and without the guard
                // Substring(2, -1) would throw.
                if (input.Length > 2
                    && input.StartsWith("N'", StringComparison.Ordinal))
                {
                    input = input.Substring(2, input.Length - 3);
                    return true;
                }

                // Reached for values ending in a quote but not starting with N'; a lone "'" fails
                // the length guard.
                if (input.Length > 1
                    && input.StartsWith("'", StringComparison.Ordinal))
                {
                    input = input.Substring(1, input.Length - 2);
                    return true;
                }
            }

            return false;
        }

        private static bool IsCharNumber(string text)
        {
            // A value with a hex prefix is judged only by the hex rules and never falls back to
            // the decimal parse.
            if (IsHexNumber(text))
            {
                return IsValidHexNumber(text);
            }

            double result;
            // No whitespace or thousands-separator styles are allowed, so "1.5e3" and "-2" pass
            // while "1,000" and " 7" fail.
            return double.TryParse(
                text,
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                CultureInfo.InvariantCulture,
                out result);
        }

        private static bool IsHexNumber(string text)
        {
            // The prefix test ignores letter case, so "0X1F" and "-0xff" both count as hex.
            return text.StartsWith(POSITIVE_HEX_PREFIX, StringComparison.OrdinalIgnoreCase)
                   || text.StartsWith(NEGATIVE_HEX_PREFIX, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsValidHexNumber(string text)
        {
            // Strips three characters for "-0x" and two for "0x".
            int prefixLength = (text.StartsWith(NEGATIVE_SIGN, StringComparison.Ordinal))
                ? NEGATIVE_HEX_PREFIX.Length : POSITIVE_HEX_PREFIX.Length;
            text = text.Remove(0, prefixLength);

            // A bare prefix such as "0x" or "-0x" is accepted as a number.
            if (text.Length <= 0)
            {
                return true;
            }

            try
            {
                // With only AllowHexSpecifier set, any sign, space or non-hex character throws
                // FormatException; "0xG1" is rejected.
                int.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                // Overflow still counts as valid, so a hex literal longer than eight digits, such
                // as 0x123456789, passes; the parse checks digits, not size.
                return true;
            }

            return true;
        }
    }
}
