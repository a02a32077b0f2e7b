/*
 * Decides whether a default-value literal is acceptable for character or text parameters. Both
 * public checks accept NULL, a bracketed or quoted string, or an identifier. CheckCharType also
 * accepts decimal or hexadecimal numbers, but refuses a value that reaches the number test with a
 * leading plus sign.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation
{
    internal static class DataTypesChecks
    {
        private const string NEGATIVE_HEX_PREFIX = "-0x";

        private const string NEGATIVE_SIGN = "-";

        private const string NULL_VALUE = "NULL";

        private const string POSITIVE_HEX_PREFIX = "0x";

        private const string POSITIVE_SIGN = "+";

        public static bool CheckCharType(string value)
        {
            // check NULL
            if (IsNull(value))
            {
                return true;
            }

            // remove quotes if any
            if (ExtractQuotedString(ref value))
            {
                // The unwrapped string is not inspected further, so any bracketed or quoted form
                // counts as valid whatever it contains.
                return true;
            }

            // check if value does not contain quotes and is identifier
            if (StringHelper.IsIdentifier(value))
            {
                return true;
            }

            // The double parse below would accept "+5", so a leading plus is refused here before
            // it gets there, while "-5" and "1e3" still pass.
            if (value.StartsWith(POSITIVE_SIGN, StringComparison.Ordinal))
            {
                return false;
            }

            return IsCharNumber(value);
        }

        public static bool CheckTextType(string value)
        {
            // check NULL
            if (IsNull(value))
            {
                return true;
            }

            // remove quotes if any
            if (ExtractQuotedString(ref value))
            {
                return true;
            }

            // check if value does not contain quotes and is identifier
            if (StringHelper.IsIdentifier(value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Strips one pair of delimiters through the ref parameter and reports whether it did. For
        /// example, "[a b]" gives "a b", "N'abc'" gives "abc" and "'x'" gives "x". The length
        /// checks keep a lone quote or a bare N' from being taken as a wrapped empty string.
        /// </summary>
        private static bool ExtractQuotedString(ref string input)
        {
            if (input.StartsWith("[", StringComparison.Ordinal) && input.EndsWith("]", StringComparison.Ordinal))
            {
                input = input.Substring(1, input.Length - 2);
                return true;
            }

            if (input.Length > 1 && input.StartsWith("\"", StringComparison.Ordinal) &&
                input.EndsWith("\"", StringComparison.Ordinal))
            {
                input = input.Substring(1, input.Length - 2);
                return true;
            }

            if (input.EndsWith("'", StringComparison.Ordinal))
            {
                if (input.Length > 2 && input.StartsWith("N'", StringComparison.Ordinal))
                {
                    input = input.Substring(2, input.Length - 3);
                    return true;
                }

                if (input.Length > 1 && input.StartsWith("'", StringComparison.Ordinal))
                {
                    input = input.Substring(1, input.Length - 2);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A hex prefix routes to the hex check; anything else must parse as a culture-invariant
        /// double with an optional sign, decimal point and exponent, but no thousands separators or
        /// surrounding white space.
        /// </summary>
        private static bool IsCharNumber(string text)
        {
            if (IsHexNumber(text))
            {
                return IsValidHexNumber(text);
            }

            double d;
            return double.TryParse(
                text,
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                CultureInfo.InvariantCulture,
                out d);
        }

        private static bool IsHexNumber(string text)
        {
            return text.StartsWith(POSITIVE_HEX_PREFIX, StringComparison.OrdinalIgnoreCase)
                   || text.StartsWith(NEGATIVE_HEX_PREFIX, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsNull(string text)
        {
            return StringHelper.CaseInsensitiveEqualsString(text, NULL_VALUE);
        }

        private static bool IsValidHexNumber(string text)
        {
            // Strips three characters for "-0x" and two for "0x"; IsHexNumber compares the prefix
            // ignoring case, so "0X1f" reaches this point too.
            int prefixLength = text.StartsWith(NEGATIVE_SIGN, StringComparison.Ordinal) ? NEGATIVE_HEX_PREFIX.Length : POSITIVE_HEX_PREFIX.Length;
            text = text.Remove(0, prefixLength);

            // in case string was just a hex prefix
            if (text.Length <= 0)
            {
                // A bare prefix such as "0x" is accepted.
                return true;
            }

            try
            {
                int.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                // Only the digit format matters here: "0x123456789" overflows int but still counts
                // as valid, whereas "0xZZ" throws FormatException and fails.
                return true;
            }

            return true;
        }
    }
}
