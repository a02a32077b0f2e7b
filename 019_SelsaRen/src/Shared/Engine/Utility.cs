/*
 * Converts byte arrays to and from lowercase hex text, compares byte arrays, and renders strings
 * as SQL Server Unicode literals. The literal builder doubles single quotes; where the text
 * contains NUL characters it splits it into N'...' pieces joined by + with CHAR(0) between them.
 * The fragment flag gives output meant to sit inside a quoted literal the caller has already
 * opened.
 */
using System;
using System.Text;

namespace SelsaRen.Shared.Engine
{
    public static class Utility
    {
        private static readonly char s_nonPrintCharX00 = '\x00';
        private static readonly Char[] s_nonPrintCharsSetExceptTab
            = { '\x00', '\x01', '\x02', '\x03', '\x04', '\x05', '\x06', '\x07', '\x08', //'\x09, TAB allowed
                    '\x0A', '\x0B', '\x0C', '\x0D', '\x0E', '\x0F',
                    '\x10', '\x11', '\x12', '\x13', '\x14', '\x15', '\x16', '\x17',
                    '\x18', '\x19', '\x1A', '\x1B', '\x1C', '\x1D', '\x1E', '\x1F' };

        private const char PLUS_SIGN = '+';
        private const char SQL_TEXT_SUFFIX = '\'';
        private const char OPENING_PARENTHESIS = '(';
        private const char CLOSING_PARENTHESIS = ')';
        private const string CONVERT_SQL_CHAR_FORMAT = "CHAR({0})";
        private const string CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT = "'+CHAR({0})+'";
        private const string VALUE_AS_UNICODE_TEXT_FORMAT = "N'{0}'";
        private const string SINGLE_QUOTE = "'";
        private const string PAIR_OF_SINGLE_QUOTES = "''";
        private const string SQL_TEXT_PREFIX_UNICODE = "N'";

        /// <summary>
        /// Covers the whole array with a 0x prefix, for example {0x0A, 0xFF} gives 0x0aff.
        /// </summary>
        public static string ConvertBytesToHexString(byte[] data)
        {
            return ConvertBytesToHexString(data, data.Length, true);
        }

        /// <summary>
        /// Each byte yields two digits: a nibble above 9 gets 0x57 added so 10 maps to 'a',
        /// otherwise 0x30 so 0 maps to '0'. The buffer is sized from count, so a count beyond
        /// data.Length leaves trailing NUL characters.
        /// </summary>
        public static string ConvertBytesToHexString(byte[] data, int count, bool includePrefix)
        {
            Char[] hexArray = null;
            int index = 0;
            if (!includePrefix)
            {
                hexArray = new char[2 * count];
                index = 0;
            }
            else
            {
                hexArray = new char[2 * count + 2];
                hexArray[0] = '0';
                hexArray[1] = 'x';
                index = 2;
            }

            int i = 0;
            while (i < data.Length && i < count)
            {
                byte b = data[i];
                byte b1 = (byte)(b >> 4); //get high 4 bits
                byte b2 = (byte)(b & 0x0f); //get low 4 bits
                hexArray[index] = (char)(b1 > 9 ? b1 + 0x57 : b1 + 0x30);
                hexArray[++index] = (char)(b2 > 9 ? b2 + 0x57 : b2 + 0x30);
                ++i;
                ++index;
            }
            string st = new String(hexArray);
            return st;
        }

        /// <summary>
        /// Decodes digit pairs in either case: above 'F' a digit is read as lowercase, above '9' as
        /// uppercase, otherwise as decimal, so "1F" gives 0x1F. Input must be bare digits; an odd
        /// last character is ignored.
        /// </summary>
        public static byte[] ConvertHexStringToBytes(string hex)
        {
            byte[] res = new byte[hex.Length / 2];
            int resLen = res.Length;
            int index = 0;
            for (int i = 0; i < resLen; i++)
            {
                res[index] = (byte)((hex[2 * i] > 0x46 ? hex[2 * i] - 0x57 : hex[2 * i] > 0x39 ? hex[2 * i] - 0x37 : hex[2 * i] - 0x30) * 0x10);
                res[index] |= (byte)(hex[2 * i + 1] > 0x46 ? hex[2 * i + 1] - 0x57 : hex[2 * i + 1] > 0x39 ? hex[2 * i + 1] - 0x37 : hex[2 * i + 1] - 0x30);
                index++;
            }
            return res;
        }

        /// <summary>
        /// Quotes are doubled first. Without NUL the value comes back as N'...', or bare for a
        /// fragment. Only NUL is split out; other control characters stay in the text.
        /// </summary>
        public static String PrepareStringForSqlOutput(String value, Boolean fragment)
        {
            value = value.Replace(SINGLE_QUOTE, PAIR_OF_SINGLE_QUOTES);
            int index = value.IndexOf(s_nonPrintCharX00, 0);
            if (index < 0)
            {
                if (!fragment)
                {
                    return String.Format(VALUE_AS_UNICODE_TEXT_FORMAT, value);
                }
                else
                {
                    return value;
                }
            }
            else
            {
                String sqlText = PrepareMixedString(value, fragment, index);
                return sqlText;
            }
        }

        /// <summary>
        /// For each NUL, the clean text before it becomes its own literal followed by CHAR(0). For
        /// "a\0b" this builds N'a'+CHAR(0)+N'b', or a'+CHAR(0)+N'b in fragment mode, where the
        /// caller's quotes close it.
        /// </summary>
        private static void PrepareAllSubstrings(String value, Boolean fragment, int index, StringBuilder sqlPrepared)
        {
            int prevIndex = 0;
            bool firstSubstring = true;
            while (index >= 0)
            {
                String cleanSubstring = value.Substring(prevIndex, index - prevIndex);
                if (!firstSubstring)
                {
                    sqlPrepared.Append(PLUS_SIGN);
                }
                Boolean quoteOpen = firstSubstring && fragment;
                PrepareCleanSubstring(cleanSubstring, quoteOpen, sqlPrepared);
                PrepareSingleChar(value, index, sqlPrepared);
                prevIndex = index + 1;
                index = value.IndexOf(s_nonPrintCharX00, prevIndex);
                firstSubstring = false;
            }
            PrepareLastCleanSubstring(value, prevIndex, fragment, sqlPrepared);
        }

        /// <summary>
        /// Empty pieces are skipped, except the first fragment piece, which must still close the
        /// caller's quote: "\0b" gives '+CHAR(0)+N'b.
        /// </summary>
        private static void PrepareCleanSubstring(String cleanSubstring, Boolean quoteOpen, StringBuilder sqlPrepared)
        {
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

        /// <summary>
        /// In fragment mode the tail literal stays open, even when empty, for the caller's closing
        /// quote.
        /// </summary>
        private static void PrepareLastCleanSubstring(String value, int prevIndex, Boolean fragment, StringBuilder sqlPrepared)
        {
            String tail = value.Substring(prevIndex, value.Length - prevIndex);
            if (tail.Length > 0 || fragment)
            {
                sqlPrepared.Append(PLUS_SIGN);
                sqlPrepared.Append(SQL_TEXT_PREFIX_UNICODE);
                sqlPrepared.Append(tail);
                if (!fragment)
                {
                    sqlPrepared.Append(SQL_TEXT_SUFFIX);
                }
            }
        }

        private static String PrepareMixedString(String value, Boolean fragment, int index)
        {
            // A lone NUL becomes CHAR(0), or '+CHAR(0)+' inside an open literal.
            if (value.Length == 1)
            {
                return PrepareSingleChar(value, fragment);
            }
            else
            {
               return PrepareMultiSubstringString(value, fragment, index);
            }
        }

        private static String PrepareMultiSubstringString(String value, Boolean fragment, int index)
        {
            StringBuilder sqlPrepared = new StringBuilder();
            // Parentheses keep the concatenation one operand in the surrounding SQL; a fragment is
            // already inside the caller's literal and gets none.
            if (!fragment)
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

        private static String PrepareSingleChar(String value, Boolean fragment)
        {
            int chAt = (int)value[0];
            if (fragment)
            {
                return String.Format(CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT, chAt);
            }
            else
            {
                return String.Format(CONVERT_SQL_CHAR_FORMAT, chAt);
            }
        }

        private static void PrepareSingleChar(String value, int index, StringBuilder sqlPrepared)
        {
            int chAt = (int)value[index];
            String singleCharCall = String.Format(CONVERT_SQL_CHAR_FORMAT, chAt);
            sqlPrepared.Append(singleCharCall);
        }

        #region Compare two byte arrays
        /// <summary>
        /// Two nulls compare as unequal; otherwise lengths must match before bytes are compared one
        /// by one.
        /// </summary>
        public static bool ArraysEqual(byte[] a1, byte[] a2)
        {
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
        #endregion
    }

}
