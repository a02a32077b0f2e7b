#region Using Directives

using System;
using System.IO;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Text;
using System.Security.Cryptography;
using SelsaRen.Common.Scripting;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

#endregion

namespace SelsaRen.DataDiff.Engine.Model
{
    /// <summary>
    /// Base class common to all database object schema and data comparison classes, used internally by DataDiffEngine.
    /// </summary>
    public abstract class DiffBaseClass
    {
        /// <summary>
        /// Always null, so a using block on Area does nothing.
        /// </summary>
        protected static IDisposable Area => null;

        /// <summary>
        /// Removes the wrong chars
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>Striped string</returns>
        public static string RemoveWrongChars(string name)
        {
            StringBuilder sb = new StringBuilder(name);
            sb.Replace("/", string.Empty);
            sb.Replace("\\", string.Empty);
            sb.Replace(".", string.Empty);
            sb.Replace("<", string.Empty);
            sb.Replace(">", string.Empty);
            sb.Replace("&", string.Empty);
            sb.Replace("#", string.Empty);
            sb.Replace("@", string.Empty);
            sb.Replace("!", string.Empty);
            sb.Replace(",", string.Empty);
            sb.Replace("$", string.Empty);
            sb.Replace("%", string.Empty);
            sb.Replace("^", string.Empty);
            sb.Replace("*", string.Empty);
            sb.Replace("+", string.Empty);
            sb.Replace("?", string.Empty);
            sb.Replace("|", string.Empty);
            sb.Replace(":", string.Empty);
            sb.Replace(";", string.Empty);
            sb.Replace("'", string.Empty);
            // Only a pair of double quotes is removed; a single double quote is kept.
            sb.Replace("\"\"", string.Empty);
            sb.Replace("~", string.Empty);
            sb.Replace(");", string.Empty);
            sb.Replace("(", string.Empty);
            sb.Replace(")", string.Empty);
            sb.Replace("-", string.Empty);
            sb.Replace(" ", string.Empty);

            return sb.ToString();
        }

        static SqlObjClass[] SqlObjClasses;

        static SqlObjClass[] SQLObjCommentedClasses;
        static SqlObjClass[] SQLObjLightClasses;
        static SqlObjClass[] SQLObjMemberClasses;
        static SqlObjClass[] SQLObjTopClasses;

		/// <summary>
		/// Builds qualified name
		/// </summary>
		/// <param name="owner">Owner</param>
		/// <param name="name">Name</param>
        /// <returns>Built qualified name</returns>
		protected static string BuildQualifiedName(string owner, string name)
        {
            return SqlHelper.BuildQualifiedName(owner, name);
        }
        
		/// <summary>
		/// Builds qualified name
		/// </summary>
		/// <param name="name">Name</param>
        /// <returns>Built qualified name</returns>
		protected static string BuildQualifiedName(string name)
        {
            return SqlHelper.BuildQualifiedName(name);
        }

        /// <summary>
        /// Builds type statement
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="prec">Precison</param>
        /// <param name="scale">Scale</param>
        /// <returns>Built type statement</returns>
        protected static string BuildTypeStatement(string typeName, int prec, int scale)
        {
            return SqlHelper.BuildTypeStatement(typeName, prec, scale);
        }
        
		/// <summary>
		/// Binary 2 hex
		/// </summary>
		/// <param name="data">Data</param>
        /// <returns>Converted heradecimal value</returns>
        protected static string Bytes2Hex(byte[] data)
        {
            StringBuilder strbuiler = new StringBuilder();
            foreach (byte b in data)
            {
                // HexEscape yields "%XX" in upper case. Stripping '%' turns {0x0A, 0xFF} into
                // "0AFF". A null array throws.
                strbuiler.Append(Uri.HexEscape(Convert.ToChar(b)));
            }

            return strbuiler.ToString().Replace("%", string.Empty);
        }
        
		/// <summary>
		/// Bytes the arrays bin compare
		/// </summary>
		/// <param name="arr1">Arr 1</param>
		/// <param name="arr2">Arr 2</param>
        /// <returns>The int</returns>
		protected static int BytesArraysBinCompare(Byte[] arr1, Byte[] arr2)
        {
            return SqlHelper.BytesArraysBinCompare(arr1, arr2);
        }
        
		/// <summary>
		/// Checks the bit
		/// </summary>
		/// <param name="bitsfield">Bitsfield</param>
		/// <param name="bitsval">Bitsval</param>
        /// <returns>A value indicationg if the bit has been checked</returns>
		protected static bool CheckBit(object bitsfield, object bitsval)
        {
            ulong fld = Convert.ToUInt64(bitsfield, CultureInfo.InvariantCulture);
            ulong val = Convert.ToUInt64(bitsval, CultureInfo.InvariantCulture);
            // The result is true only when every bit of val is set in fld, and a val of 0 is
            // always true. With fld 6: val 2 gives true, val 5 gives false.
            return (fld & val) == val;
        }
 
        /// <summary>
        /// Calculates a simple 8 symbol hash of the string, in alphabetic representation in range of A-W.
        /// </summary>
        /// <returns>Aplhabetic representation of the hash, always 8 symbols in range of A-W</returns>
        /// <param name="source">String value </param>
        protected static string SimpleHashOf(string source)
        {
            byte h1 = 0;
            byte h2 = 0;
            byte h3 = 0;
            byte h4 = 0;
            byte h5 = 0;
            byte h6 = 0;
            byte h7 = 0;
            byte h8 = 0;

            // Pads the string with '\0' to a multiple of 8: length 10 gets a tail of 6 and becomes
            // 16. An empty string runs no rounds and returns "AAAAAAAA".
            int tail = 8 - (source.Length % 8);
            if (tail == 8) tail = 0;

            string s = source + new String('\0', tail);

            for (int i = 0; i < s.Length / 8; i++)
            {
                // The byte cast keeps only the low 8 bits of each char, so chars that differ only
                // in their high byte hash the same.
                int c1 = (byte)(s.Substring(i * 8, 1).ToCharArray())[0];
                int c2 = (byte)(s.Substring(i * 8 + 1, 1).ToCharArray())[0];
                int c3 = (byte)(s.Substring(i * 8 + 2, 1).ToCharArray())[0];
                int c4 = (byte)(s.Substring(i * 8 + 3, 1).ToCharArray())[0];
                int c5 = (byte)(s.Substring(i * 8 + 4, 1).ToCharArray())[0];
                int c6 = (byte)(s.Substring(i * 8 + 5, 1).ToCharArray())[0];
                int c7 = (byte)(s.Substring(i * 8 + 6, 1).ToCharArray())[0];
                int c8 = (byte)(s.Substring(i * 8 + 7, 1).ToCharArray())[0];

                // The lines run in order and later lines use values already updated in this round
                // (h3 uses the new h2). Changing the order or any modulus changes every hash.
                h1 = (byte)((h1 % 251 + h3 % 241 + h5 % 239 + h6 % 233 + c1 % 229) % 227);
                h2 = (byte)((h2 % 223 + h4 % 211 + h7 % 199 + h8 % 193 + c2 % 197) % 167);
                h3 = (byte)((h2 % 151 + h3 % 191 + h5 % 163 + h8 % 181 + c3 % 157) % 173);
                h4 = (byte)((h2 % 113 + h3 % 109 + h4 % 107 + h6 % 103 + c4 % 251) % 149);
                h5 = (byte)((h1 % 101 + h4 % 97 + h5 % 89 + h7 % 83 + c5 % 211) % 139);
                h6 = (byte)((h2 % 79 + h5 % 73 + h6 % 71 + h8 % 67 + c6 % 163) % 137);
                h7 = (byte)((h1 % 61 + h3 % 59 + h6 % 53 + h7 % 47 + c7 % 229) % 131);
                h8 = (byte)((h1 % 43 + h4 % 41 + h7 % 37 + h8 % 31 + c8 % 191) % 127);
            }
            // h1 % 23 is in 0..22, so adding 65 gives a letter from 'A' to 'W'.
            return ((char)(h1 % 23 + 65)).ToString()
                + ((char)(h2 % 23 + 65)).ToString()
                + ((char)(h3 % 23 + 65)).ToString()
                + ((char)(h4 % 23 + 65)).ToString()
                + ((char)(h5 % 23 + 65)).ToString()
                + ((char)(h6 % 23 + 65)).ToString()
                + ((char)(h7 % 23 + 65)).ToString()
                + ((char)(h8 % 23 + 65)).ToString();
        }

        /// <summary>
        /// Gets the string representation, in the ISO format, of the date part of <see cref="DateTime"/> instance.
        /// </summary>
        /// <param name="dt">The date to convert to string representation.</param>
        /// <returns>The string representation of the date,in the ISO date format 'YYYY-MM-DD'.</returns>
        protected static string IsoFormatedDate(DateTime dt)
        {
            return IsoFormatedDate(dt, string.Empty);
        }

        /// <summary>
        /// ISOs the formated date
        /// </summary>
        /// <param name="dt">Dt</param>
        /// <param name="dateSeparater">Date separater</param>
        /// <returns>Formatted ISO date</returns>
        protected static string IsoFormatedDate(DateTime dt, string dateSeparater)
        {
            return IsoFormatedDateTime(dt, dateSeparater, false, false);
        }
        
		/// <summary>
		/// ISOs the formated date time
		/// </summary>
		/// <param name="dt">Dt</param>
		/// <param name="dateSeparater">Date separater</param>
		/// <param name="withTime">With time</param>
		/// <param name="withMilliseconds">With milliseconds</param>
        /// <returns>Formatted ISO date and time with milliseconds</returns>
		protected static string IsoFormatedDateTime(DateTime dt, string dateSeparater, bool withTime, bool withMilliseconds)
        {
            // The separator becomes part of the custom format string, so letters in it act as
            // format specifiers. "-" gives the pattern yyyy-MM-dd, and empty gives yyyyMMdd.
            string res = dt.ToString("yyyy" + dateSeparater + "MM" + dateSeparater + "dd", CultureInfo.InvariantCulture);
            if (withTime)
            {
                // The time always uses ':' and a 24-hour clock, whatever date separator is passed.
                res = res + ' ' + ZeroFirst(dt.Hour) + ':' + ZeroFirst(dt.Minute) + ':' + ZeroFirst(dt.Second);
                if (withMilliseconds)
                {
                    // Milliseconds are padded to three digits, so 5 becomes "005".
                    res = res + '.' + TwoZeroFirst(dt.Millisecond);
                }
            }
            return res;
        }

        /// <summary>
        /// ISOs the formated date and time
        /// </summary>
        /// <param name="dt">Dt</param>
        /// <returns>ISO formatted date and time</returns>
        protected static string IsoFormatedDateTime(DateTime dt)
        {
            return IsoFormatedDateTime(dt, string.Empty, true, true);
        }
        
		/// <summary>
		/// ISOs the formated date time
		/// </summary>
		/// <param name="dt">Dt</param>
		/// <param name="dateSeparater">Date separater</param>
		/// <param name="withTime">With time</param>
        /// <returns>ISO formatted date and time</returns>
		protected static string IsoFormatedDateTime(DateTime dt, string dateSeparater, bool withTime)
        {
            // withTime also controls milliseconds, so this overload never writes the time without
            // milliseconds.
            return IsoFormatedDateTime(dt, dateSeparater, withTime, withTime);
        }
        
		/// <summary>
		/// ISOs the formated date time
		/// </summary>
		/// <param name="dt">Dt</param>
		/// <param name="withTime">With time</param>
		/// <param name="withMilliseconds">With milliseconds</param>
        /// <returns>ISO formatted date and time with milliseconds</returns>
		protected static string IsoFormatedDateTime(DateTime dt, bool withTime, bool withMilliseconds)
        {
            return IsoFormatedDateTime(dt, string.Empty, withTime, withMilliseconds);
        }
        
		/// <summary>
		/// ISOs the formated date time
		/// </summary>
		/// <param name="dt">Dt</param>
		/// <param name="dateSeparater">Date separater</param>
        /// <returns>ISO date formatted date and time</returns>
		protected static string IsoFormatedDateTime(DateTime dt, string dateSeparater)
        {
            return IsoFormatedDateTime(dt, dateSeparater, true, true);
        }
        
        /// <summary>
        /// Gets the string representation, in the ISO format, of the <see cref="DateTime"/> instance.
        /// </summary>
        /// <param name="dt">The date to convert to string representation.</param>
        /// <param name="withTime">A value indicationg if to include the time information, and if so if to include or exclude the miliseconds.</param>
        /// <returns>The string representation of the date,in the ISO date-time format 'YYYY-MM-DD HH-MM-SS.mmm'.</returns>
        protected static string IsoFormatedDateTime(DateTime dt, bool withTime)
        {
            return IsoFormatedDateTime(dt, string.Empty, withTime);
        }

        /// <summary>
        /// Normalizes the provided SQL script as follows:
        ///		1) Normalizes carriage-return (CR) / line-feed (LF) combination to all be CR/LF combination 
        ///		(not a solitary LF or CR that may appear sometimes in some occasions).
        /// </summary>
        /// <param name="sql">Original SQL string.</param>
        /// <returns>Normalized version of the original SQL string.</returns>
        protected static string NormalizeLinefeed(string sql)
        {
            // CRLF is reduced to LF first so it is not doubled later. "a\rb\nc\r\n" becomes
            // "a\r\nb\r\nc\r\n".
            return sql.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
        }

        /// <summary>
        /// Returns a string of the given number of spaces
        /// </summary>
        /// <param name="count">Number of spaces</param>
        /// <returns>String of spaces</returns>
        protected static string Space(int count)
        {
            return string.Empty.PadRight(count, ' ');
        }

        /// <summary>
        /// Returns a SQL name for the specified type of database object type, like 'TABLE' or 'VIEW'
        /// </summary>
        /// <param name="objClass">The <see cref="SqlObjClass"/> instance that specifies the object type.</param>
        /// <returns>The base SQL name for that type of SQL object.</returns>
        protected static string SqlObjClassName(SqlObjClass objClass)
        {
            return SqlHelper.SqlObjClassName(objClass);
        }

        /// <summary>
        /// Quotes the passed value
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Quoted value</returns>
        protected static string SqlQuoted(string value)
        {
            return SqlHelper.SqlQuoted(value);
        }

        /// <summary>
        /// Quotes the value with square brackets [ ]
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Value quoted with square brackets</returns>
        protected static string SquareQuoted(string value)
        {
            return SqlHelper.SquareQuoted(value);
        }
        
		/// <summary>
		/// Strings from file
		/// </summary>
		/// <param name="filePath">File path</param>
		/// <param name="unicode">Unicode</param>
        /// <returns>String from a file</returns>
		protected static string StringFromFile(string filePath, bool unicode)
        {
            // Encoding.Default is the system ANSI code page and Unicode is UTF-16LE. StreamReader
            // still follows a byte order mark if the file has one.
            StreamReader streamReader = new StreamReader(filePath, unicode ? Encoding.Unicode : Encoding.Default);
            try
            {
                return streamReader.ReadToEnd();
            }
            finally
            {
                streamReader.Close();
            }
        }

		/// <summary>
		/// Terminates the program
		/// </summary>
		protected static void TerminateProgram()
        {
            // Kill ends the process at once, so finally blocks and Dispose calls do not run.
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Values the bin compare
        /// </summary>
        /// <param name="value1">Value 1</param>
        /// <param name="value2">Value 2</param>
        /// <returns>The int</returns>
        protected static int ValuesBinCompare(object value1, object value2, ICoreProject currentProject)
        {
            return SqlHelper.ValuesBinCompare(value1, value2, currentProject);
        }

        /// <summary>
        /// Values the equal
        /// </summary>
        /// <param name="value1">Value 1</param>
        /// <param name="value2">Value 2</param>
        /// <returns>A value indicationg if are equal</returns>
        protected static bool ValuesEqual(object value1, object value2, ICoreProject currentProject)
        {
            return SqlHelper.ValuesEqual(value1, value2, currentProject);
        }

        /// <summary>
        /// Sanitize XML string. Escape XML characters.
        /// </summary>
        /// <param name="val">The string to escape</param>
        /// <returns>Escaped XML string</returns>
        protected static string XmlEncode(string val)
        {
            string result = val;
            if (result == null)
            {
                result = string.Empty;
            }
            else
            {
                //Escape Xml char
                result = result.Replace("&", "&amp;");
                result = result.Replace("<", "&lt;");
                result = result.Replace(">", "&gt;");
                result = result.Replace("'", "&apos;");
                result = result.Replace("\"", "&quot;");
            }
            return result;
        }

        /// <summary>
        /// Pads the integer value with leading zeros to three characters
        /// </summary>
        /// <param name="val">The value before formating.</param>
        /// <returns>String with at least three characters, like '003' or '015'.</returns>
        private static string TwoZeroFirst(int val)
        {
            // Examples: 7 becomes "007", 45 becomes "045", 123 stays "123".
            if (val < 10)
                return "00" + val.ToString(CultureInfo.InvariantCulture);
            else if (val < 100)
                return "0" + val.ToString(CultureInfo.InvariantCulture);
            else
                return val.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets zero in front of the integer value in case the is in a range 0-9
        /// </summary>
        /// <param name="val">The value before formating.</param>
        /// <returns>String with the two characters, like '03' or '15'.</returns>
        private static string ZeroFirst(int val)
        {
            // Examples: 3 becomes "03", 15 stays "15".
            if (val < 10)
                return "0" + val.ToString(CultureInfo.InvariantCulture);
            else
                return val.ToString(CultureInfo.InvariantCulture);
        }
    }
}
