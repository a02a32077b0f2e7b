namespace SelsaRen.Engine
{
	using System;
	using System.Text;
	using System.ServiceProcess;

	using SelsaRen.Common.Logging;


	/// <summary>
    /// General utility methods
    /// </summary>
    public static class Utility
    {
        #region Static variables...
        private static readonly char[] s_nonPrintCharsSetExceptTab =
        {
            (char)0x00, //\0
            (char)0x01, 
            (char)0x02, 
            (char)0x03,
            (char)0x04, 
            (char)0x05, 
            (char)0x06, 
            (char)0x07,
            (char)0x08, // back space
            (char)0x0A,
            (char)0x0B,
            (char)0x0C,
            (char)0x0D,
            (char)0x0E,
            (char)0x0F,
            (char)0x10,
            (char)0x11,
            (char)0x12,
            (char)0x13,
            (char)0x14,
            (char)0x15,
            (char)0x16,
            (char)0x17,
            (char)0x18,
            (char)0x19,
            (char)0x1A,
            (char)0x1B,
            (char)0x1C,
            (char)0x1D,
            (char)0x1E,
            (char)0x1F,
        };
                /// <summary>
                /// Only 0x00 triggers the CHAR() splitting below. Other control characters stay
                /// inside the quoted text.
                /// </summary>
                private static readonly char s_nonPrintCharX00 = (char)0x00;
        #endregion

        #region Constants...
        private const char CLOSING_PARENTHESIS = ')';

        /// <summary>
        /// Used when the whole value is one NUL in fragment mode. It closes the literal the caller
        /// opened and reopens it after CHAR().
        /// </summary>
        private const string CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT = "'+CHAR({0})+'";

        private const string CONVERT_SQL_CHAR_FORMAT = "CHAR({0})";

        private const char OPENING_PARENTHESIS = '(';

        private const string PAIR_OF_SINGLE_QUOTES = "''";

        private const char PLUS_SIGN = '+';

        private const string SINGLE_QUOTE = "'";

        private const string SQL_TEXT_PREFIX_UNICODE = "N'";

        private const char SQL_TEXT_SUFFIX = '\'';

        private const string VALUE_AS_UNICODE_TEXT_FORMAT = "N'{0}'";
        #endregion



        /// <summary>
        /// Converts and array of bytes into string representing byte array in hex format
        /// </summary>
        /// <param name="data">Array of bytes to convert to string</param>
        /// <returns>Returns string representing byte array in hex format</returns>
        public static string ConvertBytesToHexString(byte[] data)
        {
            // Null data throws. All bytes are converted, with the "0x" prefix.
            return ConvertBytesToHexString(data, data.Length, true);
        }


        /// <summary>
        /// Converts an array of bytes into string representing byte array in hex format
        /// </summary>
        /// <param name="data">array of bytes to convert to string</param>
        /// <param name="count">number of bytes to convert</param>
        /// <param name="includePrefix">Indicates whether to include prefix of 48 and 78 corresponding to ascii codes for 0 and x</param>
        /// <returns>Returns string representing byte array in hex format</returns>
        public static string ConvertBytesToHexString(byte[] data, int count, bool includePrefix)
        {
            // Two characters per byte, plus two for "0x". With {0xAB, 0x01}, count 2 and the
            // prefix, the result is "0xab01".
            char[] buffer;

            int offset = 0;
            if (!includePrefix)
            {
                buffer = new char[count * 2];
                offset = 0;
            }
            else
            {
                buffer = new char[count * 2 + 2];

                buffer[0] = (char)48; // Ascii 0
                buffer[1] = (char)120; // Ascii x

                offset = 2;
            }

            // Stops at data.Length as well. If count is larger, the unfilled buffer characters
            // stay '\0'.
            for (int index = 0, bufferIndex = offset;
                    index < data.Length && index < count;
                        index++, bufferIndex++)
            {
                byte b = data[index];

                byte firstNibble = (byte)(b >> 4);
                byte secondNibble = (byte)(b & 0x0F);

                // +48 maps 0..9 to '0'..'9' and +87 maps 10..15 to 'a'..'f', so the output is
                // lowercase.
                buffer[bufferIndex] = (char)(firstNibble > 9 ? firstNibble + 87 : firstNibble + 48);
                // The pre-increment fills the second slot of the pair. The loop increment then
                // moves past it.
                buffer[++bufferIndex] = (char)(secondNibble > 9 ? secondNibble + 87 : secondNibble + 48);
            }

            return new string(buffer);
        }


        /// <summary>
        /// Converts a string representing byte array in hex format into array of bytes representing the same value.
        /// </summary>
        public static byte[] ConvertHexStringToBytes(string hex)
        {
            // Expects bare hex with no "0x". An odd trailing character is ignored.
            byte[] bytes = new byte[hex.Length / 2];

            for (int i = 0, length = bytes.Length; i < length; i++)
            {
                // Above 'F' is taken as lowercase ('a' - 87 = 10), 'A'..'F' subtract 55, and
                // digits subtract 48. "aB" gives 0xAB. Other characters are not rejected; they go
                // through the same arithmetic.
                bytes[i] = (byte)((hex[2 * i] > 'F' ? hex[2 * i] - 87
                    : hex[2 * i] > '9' ? hex[2 * i] - 55
                        : hex[2 * i] - 48) << 4);
                bytes[i] |= (byte)(hex[2 * i + 1] > 'F' ? hex[2 * i + 1] - 87
                    : hex[2 * i + 1] > '9' ? hex[2 * i + 1] - 55
                        : hex[2 * i + 1] - 48);
            }
            return bytes;
        }


        /// <summary>
        /// Makes a string safe for T-SQL; escapes '
        /// </summary>
        /// <param name="value">string to be made transact-sql safe</param>
        /// <param name="fragment">when false the value is used as is.</param>
        /// <returns>Transact-SQL safe string</returns>
        public static string PrepareStringForSqlOutput(string value, bool fragment)
        {
            // duplicate ' to have a SQL-safe string
            value = value.Replace(SINGLE_QUOTE, PAIR_OF_SINGLE_QUOTES);

            // Without a NUL, "it's" becomes N'it''s' when fragment is false. When fragment is
            // true, the bare it''s is returned and the caller supplies the surrounding quotes.
            int indexOf0 = value.IndexOf(s_nonPrintCharX00, 0);
            if (indexOf0 < 0)
            {
                if (fragment)
                {
                    return value;
                }
                else
                {
                    return string.Format(VALUE_AS_UNICODE_TEXT_FORMAT, value);
                }
            }

            // There are non-printable characters, most probably 0x00.
            return PrepareMixedString(value, fragment, indexOf0);
        }


        /// <summary>
        /// Writes into the output string all the clean blocks found. If we have
        /// 'ab'+char(0x01)+'cd'+char(0x00)'ef' then "'ab'", "+char(0x01)+", "'cd'", "+char(0x00)+",
        /// and "'ef'" is written into output string.
        /// </summary>
        private static void PrepareAllSubstrings(string value, bool fragment, int index, StringBuilder sqlPrepared)
        {
            // With fragment false, "a\0b" becomes N'a'+CHAR(0)+N'b' (wrapped in parentheses by the
            // caller). "\0\0" becomes CHAR(0)+CHAR(0).
            int lastNonPrintedCharIndex = 0;

            bool quoteOpen = true;
            // while non printable char found
            while (index >= 0)
            {
                // copy the first part of the string before the char f.e. 'aaa'+char(0x00)+'bbb'
                // currently +char(0x00)+
                string cleanSubstring = value.Substring(lastNonPrintedCharIndex, index - lastNonPrintedCharIndex);
                // After the first NUL, a plus joins the previous CHAR() to whatever follows.
                if (!quoteOpen)
                {
                    sqlPrepared.Append(PLUS_SIGN);
                }
                // In fragment mode the first part continues the literal the caller opened, so it
                // gets no N' prefix. It is written even when empty, so that the quote still gets
                // closed.
                PrepareCleanSubstring(cleanSubstring, quoteOpen && fragment, sqlPrepared);


                PrepareSingleChar(value, index, sqlPrepared);

                // get next index of char
                lastNonPrintedCharIndex = index + 1;
                index = value.IndexOf(s_nonPrintCharX00, lastNonPrintedCharIndex);
                quoteOpen = false;
            }

            // copy the last + 'clean-substring'
            // currently +'bbb'
            PrepareLastCleanSubstring(value, lastNonPrintedCharIndex, fragment, sqlPrepared);
        }


        private static void PrepareCleanSubstring(string cleanSubstring, bool quoteOpen, StringBuilder sqlPrepared)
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


        private static void PrepareLastCleanSubstring(string value, int prevIndex, bool fragment, StringBuilder sqlPrepared)
        {
            string cleanSubstring = value.Substring(prevIndex, value.Length - prevIndex);

            // In fragment mode the final N' is written even when empty and left open for the
            // caller to close. "a\0" gives a'+CHAR(0)+N'.
            if (cleanSubstring.Length > 0 || fragment)
            {
                sqlPrepared.Append(PLUS_SIGN);
                sqlPrepared.Append(SQL_TEXT_PREFIX_UNICODE);
                sqlPrepared.Append(cleanSubstring);
                if (!fragment)
                {
                    sqlPrepared.Append(SQL_TEXT_SUFFIX);
                }
            }
        }


        private static string PrepareMixedString(string value, bool fragment, int index)
        {
            if (value.Length == 1)
            {
                // we now that there is one char, we don't need to check if it is 0x00
                return PrepareSingleChar(value, fragment);
            }

            // mixed
            return PrepareMultiSubstringString(value, fragment, index);
        }


        private static string PrepareMultiSubstringString(string value, bool fragment, int index)
        {
            StringBuilder sqlPrepared = new StringBuilder();
            // Parentheses keep the whole plus chain as one operand wherever the result is placed.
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


        /// <summary>
        /// Reached only for the one-character value "\0". It gives CHAR(0), or '+CHAR(0)+' inside a
        /// fragment.
        /// </summary>
        private static string PrepareSingleChar(string value, bool fragment)
        {
            // we now that there is one char, we don't need to check if it is 0x00
            int charAsInt = value[0];
            if (fragment)
            {
                return string.Format(CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT, charAsInt);
            }
            else
            {
                return string.Format(CONVERT_SQL_CHAR_FORMAT, charAsInt);
            }
        }


        private static void PrepareSingleChar(string value, int index, StringBuilder sqlPrepared)
        {
            // CHAR takes the decimal code. Every index that reaches here comes from an IndexOf for
            // 0x00.
            int charAsInt = value[index];
            string singleChar = string.Format(CONVERT_SQL_CHAR_FORMAT, charAsInt);
            sqlPrepared.Append(singleChar);
        }
    }
}
