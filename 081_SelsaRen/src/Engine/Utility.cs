/*
 * Converts between byte arrays and hex text, and turns strings into SQL Server Unicode literals.
 * Single quotes are doubled first. A string without NUL characters is wrapped as N'...', while one
 * containing NUL is split at each NUL into quoted pieces joined with + around CHAR(0) expressions.
 * In fragment mode the output expects surrounding text to open and close the quotes, so it emits
 * no outer N', closing quote or parentheses.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace SelsaRen.Engine
{
  public static class Utility
  {
    private const char   PLUS_SIGN                             = '+';
    private const char   SQL_TEXT_SUFFIX                       = '\'';
    private const char   OPENING_PARENTHESIS                   = '(';
    private const char   CLOSING_PARENTHESIS                   = ')';
    private const string CONVERT_SQL_CHAR_FORMAT               = "CHAR({0})";
    private const string CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT = "'+CHAR({0})+'";
    private const string VALUE_AS_UNICODE_TEXT_FORMAT          = "N'{0}'";
    private const string SINGLE_QUOTE                          = "'";
    private const string PAIR_OF_SINGLE_QUOTES                 = "''";
    private const string SQL_TEXT_PREFIX_UNICODE               = "N'";

    public static string ConvertBytesToHexString(byte[] data)
    {
      return ConvertBytesToHexString(data, data.Length, true);
    }

    /// <summary>
    /// Writes two lowercase hex chars per byte after an optional 0x; byte 0xA7 splits into 10 and
    /// 7, giving 'a' and '7'. Only the first count bytes are converted.
    /// </summary>
    public static string ConvertBytesToHexString(byte[] data, int count, bool includePrefix)
    {
      char[] dataChar;
      int bufferOffset = 0;

      if (!includePrefix)
      {
        dataChar = new char[count * 2];
        bufferOffset = 0;
      }
      else
      {
        dataChar = new char[(count * 2) + 2];
        dataChar[0] = '0';
        dataChar[1] = 'x';
        bufferOffset = 2;
      }
      
      for (int i = 0, j = bufferOffset; i < data.Length && i < count; i++, j += 2)
      {
        byte currentByte = data[i];

        byte left  = (byte) (currentByte >> 4);
        byte right = (byte) (currentByte & 0x0F);

        dataChar[j]   = (char) (left > 9 ? (left + 'a' - 10) : (left + '0'));
        dataChar[j+1] = (char) (right > 9 ? (right + 'a' - 10) : (right + '0'));
      }

      return new string(dataChar);
    }

    /// <summary>
    /// Reads two hex chars per byte, with no prefix, in upper or lower case. Chars above 'F'
    /// subtract 87 ('a' gives 10), chars above '9' subtract 55 ('A' gives 10), and the rest
    /// subtract 48. "7F" gives 0x7F, and an odd trailing char is ignored.
    /// </summary>
    public static byte[] ConvertHexStringToBytes(string hex)
    {
      byte[] b = new byte[hex.Length / 2];
      int len = b.Length;

      for (int i = 0; i < len; i++)
      {
        b[i] = (byte) ((hex[2 * i] > 'F' ? (hex[2 * i] - 87) : (hex[2 * i] > '9' ? (hex[2 * i] - 55) : (hex[2 * i] - 48))) << 4);
        b[i] |= (byte) (hex[2 * i + 1] > 'F' ? (hex[2 * i + 1] - 87) : (hex[2 * i + 1] > '9' ? (hex[2 * i + 1] - 55) : (hex[2 * i + 1] - 48)));
      }
      return b;
    }

    private static readonly char   s_nonPrintCharX00       = (Char ) 0x00;
    private static readonly char[] s_nonPrintCharsSetExceptTab = new char[]
                                                                   {
                                                                       (Char) 0x00, (Char) 0x01, (Char) 0x02, (Char) 0x03,
                                                                       (Char) 0x04, (Char) 0x05, (Char) 0x06, (Char) 0x07,
                                                                       (Char) 0x08, (Char) 0x0a, (Char) 0x0b, (Char) 0x0c,
                                                                       (Char) 0x0d, (Char) 0x0e, (Char) 0x0f, (Char) 0x10,
                                                                       (Char) 0x11, (Char) 0x12, (Char) 0x13, (Char) 0x14,
                                                                       (Char) 0x15, (Char) 0x16, (Char) 0x17, (Char) 0x18,
                                                                       (Char) 0x19, (Char) 0x1a, (Char) 0x1b, (Char) 0x1c,
                                                                       (Char) 0x1d, (Char) 0x1e, (Char) 0x1f
                                                                   };

    /// <summary>
    /// Quotes are doubled before the NUL search, so O'Neil becomes N'O''Neil'. Any NUL hands the
    /// work to PrepareMixedString along with the first NUL's index.
    /// </summary>
    public static string PrepareStringForSqlOutput(String value, Boolean fragment)
    {
      value = value.Replace(SINGLE_QUOTE, PAIR_OF_SINGLE_QUOTES);
      int index = value.IndexOf(s_nonPrintCharX00, 0);

      if (index < 0)
      {
        if (fragment)
        {
          return value;
        }
        return string.Format(VALUE_AS_UNICODE_TEXT_FORMAT, value);
      }

      return PrepareMixedString(value, fragment, index);
    }

    /// <summary>
    /// Each NUL closes the preceding clean text and appends CHAR(n), and the pieces are joined with
    /// +. For the value ab, NUL, c, standalone output is N'ab'+CHAR(0)+N'c' and fragment output is
    /// ab'+CHAR(0)+N'c.
    /// </summary>
    private static void PrepareAllSubstrings(String value, Boolean fragment, int index, StringBuilder sqlPrepared)
    {
      int  prevIndex = 0;
      bool isFirst   = true;

      while (index >= 0)
      {
        String cleanSubstring = value.Substring(prevIndex, index - prevIndex);
        if (!isFirst)
        {
          sqlPrepared.Append(PLUS_SIGN);
        }

        Boolean quoteOpen;
        // Only the first piece of a fragment continues the caller's open quote; every later piece
        // opens its own N'.
        quoteOpen = (isFirst) ? fragment : false;

        PrepareCleanSubstring(cleanSubstring, quoteOpen,
                              sqlPrepared);

        PrepareSingleChar(value, index, sqlPrepared);
        prevIndex = index + 1;
        index     = value.IndexOf(s_nonPrintCharX00, prevIndex);
        isFirst   = false;
      }

      PrepareLastCleanSubstring(value, prevIndex, fragment,
                                sqlPrepared);
    }

    private static void PrepareCleanSubstring(String cleanSubstring, Boolean quoteOpen, StringBuilder sqlPrepared)
    {
      // An empty piece is skipped unless a quote is open, because that quote still needs closing;
      // a fragment that starts with NUL therefore emits '+ first.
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

    private static void PrepareLastCleanSubstring(String value, int prevIndex, Boolean fragment, StringBuilder sqlPrepared)
    {
      String lastCleanSubstring = value.Substring(prevIndex, value.Length - prevIndex);

      // In fragment mode a trailing N' is reopened even when it is empty, and it is left unclosed
      // for the caller.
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

    private static String PrepareMixedString(String value, Boolean fragment, int index)
    {
      // A one-char string reaching here is a lone NUL. It is rendered as CHAR(0), or as
      // '+CHAR(0)+' in fragment mode to break out of the caller's quote and back in.
      if (value.Length == 1)
      {
        return (PrepareSingleChar(value, fragment));
      }
      return PrepareMultiSubstringString(value, fragment, index);
    }

    private static String PrepareMultiSubstringString(String value, Boolean fragment, int index)
    {
      StringBuilder sqlPrepared = new StringBuilder();

      // Parentheses group the + chain only for a standalone literal; two NULs give
      // (CHAR(0)+CHAR(0)).
      if (!fragment)
      {
        sqlPrepared.Append(OPENING_PARENTHESIS);
      }
      PrepareAllSubstrings(value, fragment, index, sqlPrepared);
      if (!fragment)
      {
        sqlPrepared.Append(CLOSING_PARENTHESIS);
      }
      return (sqlPrepared.ToString());
    }

    private static String PrepareSingleChar(String value, Boolean fragment)
    {
      int charCode = value[0];

      if (fragment)
      {
        return string.Format(CONVERT_SINGLE_FRAGMENT_SQL_CHAR_FORMAT, charCode);
      }
      
      return string.Format(CONVERT_SQL_CHAR_FORMAT, charCode); 
    }

    private static void PrepareSingleChar(String value, int index, StringBuilder sqlPrepared)
    {
      int charCode = value[index];

      String tmpChar = string.Format(CONVERT_SQL_CHAR_FORMAT, charCode);
      sqlPrepared.Append(tmpChar);
    }
  }
}
