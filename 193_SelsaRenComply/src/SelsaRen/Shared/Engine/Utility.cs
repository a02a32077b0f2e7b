/*
 * Converts between byte arrays and hex strings, compares byte arrays, and turns .NET strings into
 * SQL Server text literals. PrepareStringForSqlOutput doubles single quotes. It then either wraps
 * the text as N'...' or, when a NUL is present, splits it at each NUL and joins N'...' runs to
 * CHAR(0) calls with '+'. The fragment flag means the caller has already opened a quote and will
 * close it. In that case the first run continues that quote and the output ends with a reopened
 * quote.
 */
using System;
using System.Text;

namespace SelsaRen.Shared.Engine
{
    public static class Utility
    {
        #region Fields

        private const char PLUS_SIGN = '+';
        private const char SQL_TEXT_SUFFIX = '\'';
        private const char OPENING_PARENTHESIS = '(';
        private const char CLOSING_PARENTHESIS = ')';
        private static readonly char s_nonPrintCharX00 = '\x00';
        private static readonly char[] s_nonPrintCharsSetExceptTab =
        {
            '\x00', '\x01', '\x02', '\x03', '\x04', '\x05', '\x06', '\x07', '\x08',
            '\x0A', '\x0B', '\x0C', '\x0D', '\x0E', '\x0F', '\x10', '\x11','\x12',
            '\x13', '\x14', '\x15', '\x16', '\x17', '\x18', '\x19', '\x1A', '\x1B',
            '\x1C', '\x1D', '\x1E', '\x1F'
        };

        private const string CONVERT_SQL_CHAR_FORMAT = "CHAR({0})";
        /// <summary>
        /// Used when the whole value is a single NUL in fragment mode: it closes the caller's
        /// quote, emits the CHAR call and reopens a quote.
        /// </summary>
        private const string CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT = "'+CHAR({0})+'";
        private const string VALUE_AS_UNICODE_TEXT_FORMAT = "N'{0}'";
        private const string SINGLE_QUOTE = "'";
        private const string PAIR_OF_SINGLE_QUOTES = "''";
        private const string SQL_TEXT_PREFIX_UNICODE = "N'";


        #endregion // Fields

        #region PublicMethods

        /// <summary>
        /// Lowercase hex with a leading 0x, e.g. bytes 0x1F, 0xAB give "0x1fab".
        /// </summary>
        public static string ConvertBytesToHexString(byte[] data)
        {
            return ConvertBytesToHexString(data, data.Length, true);
        }

        public static string ConvertBytesToHexString(byte[] data, int count, bool includePrefix)
        {
            char[] hex;
            int startIndex = 0;

            if (!includePrefix)
            {
                hex = new char[count * 2];
                startIndex = 0;
            }
            else
            {
                // Two characters per counted byte plus two for the prefix.
                hex = new char[(count * 2) + 2];
                hex[0] = '0';
                hex[1] = 'x';
                startIndex = 2;
            }

            int index = 0;
            int hexIndex = startIndex;

            // Stops at whichever of count and data.Length is smaller.
            while (index < data.Length && index < count)
            {
                byte b = data[index];
                byte hNibble = (byte)(b >> 4);
                byte lNibble = (byte)(b & 0x0F);

                // Adding 48 maps 0–9 to '0'–'9' and adding 87 maps 10–15 to 'a'–'f'; e.g. 0xAB
                // gives nibbles 10 and 11, so "ab". The pre-increment puts the low nibble in the
                // next slot.
                hex[hexIndex] = (char)((hNibble > 9) ? hNibble + 87 : hNibble + 48);
                hex[++hexIndex] = (char)((lNibble > 9) ? lNibble + 87 : lNibble + 48);
                index++;
                hexIndex++;
            }

            return new String(hex);
        }

        public static Byte[] ConvertHexStringToBytes(string hex)
        {
            // Two characters make one byte; a trailing odd character is dropped by the integer
            // division.
            Byte[] bytes = new byte[hex.Length / 2];
            int i = bytes.Length;

            for (int j = 0; j < i; j++)
            {
                // Characters above 'F' (70) count as lowercase minus 87, above '9' (57) as
                // uppercase minus 55, the rest as digits minus 48; e.g. "1f" gives 1 << 4 = 16,
                // then ORs in 15 for 0x1F.
                bytes[j] = (byte)((hex[(2 * j)] > 70
                ? (hex[(2 * j)] - 87)
                : (hex[(2 * j)] > 57
                    ? (hex[(2 * j)] - 55)
                    : (hex[(2 * j)] - 48))) << 4
                    );

                bytes[j] |= (byte)(hex[(2 * j) + 1] > 70
                ? (hex[(2 * j) + 1] - 87)
                : (hex[(2 * j) + 1] > 57
                    ? (hex[(2 * j) + 1] - 55)
                    : (hex[(2 * j) + 1] - 48)));
            }

            return bytes;
        }

        public static string PrepareStringForSqlOutput(string value, bool fragment)
        {
            // Quotes are doubled first, so every run cut out later is already escaped; e.g. it's
            // becomes N'it''s', or it''s as a fragment.
            value = value.Replace(SINGLE_QUOTE, PAIR_OF_SINGLE_QUOTES);

            int indexOfNonPrintChar =  value.IndexOf(s_nonPrintCharX00);
            if (indexOfNonPrintChar < 0)
            {
                if(fragment)
                {
                    return value;
                }
                else
                {
                    return String.Format(VALUE_AS_UNICODE_TEXT_FORMAT, value);
                }
            }
            else
            {
                return PrepareMixedString(value, fragment, indexOfNonPrintChar);
            }
        }

        /// <summary>
        /// Trace for a, NUL, b without fragment: N'a'+ then CHAR(0), then +N'b', which the caller
        /// wraps as (N'a'+CHAR(0)+N'b').
        /// </summary>
        private static void PrepareAllSubstrings(
            string value,
            bool fragment,
            int index,
            StringBuilder sqlPrepared)
        {
            int prevIndex = 0;
            bool isFirst = true;
            while(index >= 0)
            {
                string cleanSubstring = value.Substring(prevIndex, index - prevIndex);
                if(!isFirst)
                {
                    sqlPrepared.Append(PLUS_SIGN);
                }
                // Only the first run may continue the caller's open quote; later runs open their
                // own N'.
                PrepareCleanSubstring(cleanSubstring, isFirst ? fragment : false, sqlPrepared);
                PrepareSingleChar(value, index, sqlPrepared);
                prevIndex = index + 1;
                index = value.IndexOf(s_nonPrintCharX00, prevIndex);
                isFirst = false;
            }

            PrepareLastCleanSubstring(value, prevIndex, fragment, sqlPrepared);
        }

        private static void PrepareCleanSubstring(string cleanSubstring, bool quoteOpen, StringBuilder sqlPrepared)
        {
            // Empty runs add nothing unless they must close an open quote; e.g. a fragment
            // starting with NUL yields '+CHAR(0).
            if (cleanSubstring.Length > 0 || quoteOpen)
            {
                if (!quoteOpen)
                {
                    sqlPrepared.Append(SQL_TEXT_PREFIX_UNICODE);
                }
                sqlPrepared.Append(cleanSubstring);
                sqlPrepared.Append(SQL_TEXT_SUFFIX);
                sqlPrepared.Append(PLUS_SIGN);
            }
        }

        private static void PrepareLastCleanSubstring(
            string value,
            int prevIndex,
            bool fragment,
            StringBuilder sqlPrepared)
        {
            string lastCleanSubstring = value.Substring(prevIndex, value.Length - prevIndex);

            // A fragment always reopens a quote for the caller, even after a trailing NUL (ending
            // in +N'); otherwise an empty tail adds nothing.
            if (lastCleanSubstring.Length > 0 || fragment)
            {
                sqlPrepared.Append(PLUS_SIGN);
                sqlPrepared.Append(SQL_TEXT_PREFIX_UNICODE);
                sqlPrepared.Append(lastCleanSubstring);
                if (!fragment)
                {
                    sqlPrepared.Append(SQL_TEXT_SUFFIX);
                }
            }
        }

        #endregion // PublicMethods

        #region PrivateMethods

        private static string PrepareMixedString(string value, bool fragment, int index)
        {
            // With a NUL present, length 1 means the value is just that NUL.
            if (value.Length == 1)
            {
                return PrepareSingleChar(value, fragment);
            }

            return PrepareMultiSubstringString(value, fragment, index);
        }

        private static string PrepareMultiSubstringString(string value, bool fragment, int index)
        {
            StringBuilder sqlPrepared = new StringBuilder();
            // A fragment sits inside the caller's quotes, so only standalone output gets
            // parentheses.
            if(!fragment)
            {
                sqlPrepared.Append(OPENING_PARENTHESIS);
            }
            PrepareAllSubstrings(value, fragment, index, sqlPrepared);
            if (!fragment)
            {
                sqlPrepared.Append(CLOSING_PARENTHESIS);
            }
            return sqlPrepared.ToString();
        }

        private static string PrepareSingleChar(string value, bool fragment)
        {
            var charCode = (int)value[0];

            if (fragment)
            {
                return string.Format(CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT, charCode);
            }
            else
            {
                return string.Format(CONVERT_SQL_CHAR_FORMAT, charCode);
            }
        }

        private static void PrepareSingleChar(string value, int index, StringBuilder sqlPrepared)
        {
            var charCode = (int)value[index];
            var expression = string.Format(CONVERT_SQL_CHAR_FORMAT, charCode);
            sqlPrepared.Append(expression);
        }

        public static Boolean ArraysEqual(Byte[] a1, Byte[] a2)
        {
            // Both arrays null also gives false.
            if (a1 == null || a2 == null || a1.LongLength != a2.LongLength)
            {
                return false;
            }

            for (long i = 0; i < a1.LongLength; i++)
            {
                if (a1[i] != a2[i])
                {
                    return false;
                }
            }

            return true;
        }
        #endregion // PrivateMethods
    }
}
