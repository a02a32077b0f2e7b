/*
 * Static helpers for a data-script loader: leveled log formatting, conversion between hex text and
 * bytes, type-category checks on boxed values, and byte-order-mark detection for files and
 * strings. The log methods share one static Level field and filter by the declaration order of
 * LogLevel. HexStringToByteArray and ByteArrayToHexString are inverses for even-length input.
 * TextStartsWithBOM and GetBOMLength compare the passed encoding by reference against the static
 * Encoding instances and apply the same byte-count thresholds for each encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.DataScriptLoader
{
    public static class Helpers
    {
        /// <summary>
        /// Shared by every caller in the process; the enum compares as DEBUG &lt; INFO &lt; Warning
        /// &lt; ERROR, so setting this to ERROR makes LogDebug and LogInfo return early.
        /// </summary>
        public static LogLevel Level = LogLevel.DEBUG; //minimum log level
        public static void LogDebug(string message)
        {
            if(Level > LogLevel.DEBUG)
            {
                return;
            }

            String log = string.Format("{0:yyyy.MM.dd HH:mm:ss} [DEBUG] {1}", DateTime.Now, message);
        }
        public static void LogInfo(string message)
        {
            if (Level > LogLevel.INFO)
            {
                return;
            }

            String log = string.Format("{0:yyyy.MM.dd HH:mm:ss} [INFO ] {1}", DateTime.Now, message);
        }
        public static void LogError(string message)
        {
            if (Level > LogLevel.ERROR)
            {
                return;
            }

            String log = string.Format("{0:yyyy.MM.dd HH:mm:ss} [ERROR] {1}", DateTime.Now, message);
        }

        /// <summary>
        /// Each character is ASCII-encoded and checked against the digit set; characters outside
        /// ASCII become '?' and fail, while an empty string has no bytes, so All returns true.
        /// </summary>
        public static bool IsStringHex(string text)
        {
            string hexDigits = "0123456789ABCDEFabcdef"; //plus a hyphen, which we don't want to match
            var bytes = Encoding.ASCII.GetBytes(text);
            return bytes.All(a => hexDigits.Any(d => d == a));
        }
        /// <summary>
        /// Resumes the search one position after each hit, so overlapping matches are included:
        /// "aaa".IndexOfAll("aa") gives {0, 1}. An empty value matches at every position, so "ab"
        /// gives {0, 1}.
        /// </summary>
        public static int[] IndexOfAll(this string obj, string value, int startIndex = 0)
        {
            List<int> list = new List<int>();
            do
            {
                startIndex = obj.IndexOf(value, startIndex);
                if (startIndex < 0)
                {
                    break;
                }
                list.Add(startIndex);
                startIndex++;
            }
            while (startIndex < obj.Length);
            return list.ToArray();
        }
        /// <summary>
        /// Uppercase digits with no padding or prefix, so 255 gives "FF"; negative values print as
        /// 64-bit two's complement, so -1 gives sixteen F characters.
        /// </summary>
        public static string NumberToHex(long number)
        {
            return number.ToString("X");
        }
        /// <summary>
        /// Classifies by the TypeCode of the runtime type: a null argument throws on GetType, char
        /// and bool count as non-numeric, and a boxed enum reports its underlying integer code, so
        /// it counts as numeric.
        /// </summary>
        public static bool IsNumericType(this object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                default:
                    return false;
            }
        }
        public static bool IsIntegerType(this object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Together with IsIntegerType, this accepts exactly the eleven codes that IsNumericType
        /// accepts.
        /// </summary>
        public static bool IsRealNumberType(this object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads two characters per byte from the start; any non-hex character makes Convert.ToByte
        /// throw FormatException.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            if(string.IsNullOrWhiteSpace(hex))
            {
               throw new ArgumentException("The HEX string is empty.");
            }
            //this takes care of the MSSQL hex string, which starts from 'AE' 
            //e.g. 0xAE000000010C00000000 ==> AE000000010C00000000 ==> {174, 0, 0, 0, 1, 12, 0, 0, 0, 0}
            if(hex.Length % 2 != 0)
            {
                // Range(0, Length-1) stops before the last character so that no pair runs past the
                // end: for "ABC" it yields 0 and 1, and only 0 is even, so "AB" parses to 171.
                var byteArrFull = Enumerable.Range(0, hex.Length-1)
                        .Where(x => x % 2 == 0)
                        .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                        .ToArray();

                // The lone last character is read as a single digit, so "ABC" returns {171, 12}.
                byte tail = Convert.ToByte(hex.Substring(hex.Length -1), 16);
                var lst = new List<byte>();
                lst.AddRange(byteArrFull);
                lst.Add(tail);
                return lst.ToArray();
            }

            // For even length, each even index starts a pair, so "AE01" gives {174, 1}.
            return Enumerable.Range(0, hex.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                .ToArray();

        }
        /// <summary>
        /// Each byte becomes two uppercase digits, so {174, 0, 12} gives "AE000C"; an empty array
        /// gives "", and null throws.
        /// </summary>
        public static string ByteArrayToHexString(byte[] bytes)
        {
            if(bytes == null)
            {
                throw new ArgumentException("The byte array is empty.");
            }
            var result = "";
            bytes.ToList()
                .ForEach(b => result = $"{result}{ b.ToString("X2") }" );
            return result;
        }


        /// <summary>
        /// Collects every encoding the runtime reports that has a non-empty preamble and reads up
        /// to the longest preamble's length from the start of the file. It returns the first
        /// candidate, in GetEncodings order, whose whole preamble matches the leading bytes, or
        /// Encoding.Default when none matches.
        /// </summary>
        public static Encoding GetFileEncodingFull(string path)
        {
            if(path  == null)
            {
                throw new ArgumentNullException("path");
            }

            var encodingByBOM = Encoding.GetEncodings()
                                    .Select(e => e.GetEncoding())
                                    .Select(e => new { Encoding = e, Preamble = e.GetPreamble() })
                                    .Where(e => e.Preamble.Any())
                                    .ToArray();

            //in case the file has no BOM, default to the system default encoding
            int maxPreambleLength = encodingByBOM.Max(e => e.Preamble.Length);

            // In a file shorter than the longest preamble, the unread tail of the buffer stays
            // zero and still takes part in the comparison.
            var buffer = new byte[maxPreambleLength];
            using (var fileStream = File.OpenRead(path))
            {
                fileStream.Read(buffer, 0, (int) Math.Min(maxPreambleLength, fileStream.Length));
            }

            var ret = encodingByBOM
                .Where(enc => enc.Preamble.SequenceEqual(buffer.Take(enc.Preamble.Length)))
                .Select(enc => enc.Encoding)
                .FirstOrDefault();

            return ret ?? Encoding.Default;
        }
        /// <summary>
        /// Tests the first four bytes against fixed signatures in order and returns the first
        /// match, or ASCII when none matches; for example, EF BB BF 41 passes the second test and
        /// gives UTF-8. In a file shorter than four bytes, the missing slots stay zero.
        /// </summary>
        public static Encoding GetFileEncoding(string filename)
        {
            //This function may seem crude, but it works and is light on resources
            //Encoding information comes from http://www.unicode.org/faq/utf_bom.html#bom4

            byte[] file = new byte[4];
            using (FileStream fs = new FileStream(filename, System.IO.FileMode.Open, FileAccess.Read))
            {
                fs.Read(file, 0, 4);
                fs.Close();
            }
            if (file[0] == 0x2b && file[1] == 0x2f && file[2] == 0x76)
            {
                return Encoding.UTF7;
            }
            if (file[0] == 0xef && file[1] == 0xbb && file[2] == 0xbf)
            {
                return Encoding.UTF8;
            }
            if (file[0] == 0xff && file[1] == 0xfe)
            {
                return Encoding.Unicode; //UTF-16LE
            }
            if (file[0] == 0xfe && file[1] == 0xff)
            {
                return Encoding.BigEndianUnicode; //UTF-16BE
            }
            if (file[0] == 0 && file[1] == 0 && file[2] == 0xfe && file[3] == 0xff)
            {
                return Encoding.UTF32;
            }

            //no BOM, default to ASCII
            return Encoding.ASCII; 
        }
        public static bool TextStartsWithBOM(string line, Encoding encoding)
        {   
            //following https://docs.microsoft.com/en-us/windows/win32/intl/using-unicode-data-and-encoding#converting-hexadecimal-unicode-to-utf-32

            Byte[] bytes = encoding.GetBytes(line);
            if (encoding == Encoding.UTF7 && bytes.Length >= 3)
            {
                return bytes[0] == 0x2b && bytes[1] == 0x2f && bytes[2] == 0x76; 
            }
            if (encoding == Encoding.UTF8 && bytes.Length >= 3)
            {
                return bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf;
            }
            if (encoding == Encoding.Unicode && bytes.Length >= 2)
            {
                return bytes[0] == 0xff && bytes[1] == 0xfe; //in hex for a little endian (FF FE)
            }
            if (encoding == Encoding.BigEndianUnicode && bytes.Length >= 2)
            {
                return bytes[0] == 0xfe && bytes[1] == 0xff; //(FE FF)
            }
            if(encoding == Encoding.UTF32 && bytes.Length >= 4)
            {
                return bytes[0] == 0x00 && bytes[1] == 0x00 && bytes[2] == 0xfe && bytes[3] == 0xff;
            }

            return false;
        }
        /// <summary>
        /// Returns the BOM size for the encoding once the encoded line is long enough to hold one,
        /// without looking at the bytes. The result is therefore meaningful only after
        /// TextStartsWithBOM has returned true for the same line and encoding. The count is in
        /// encoded bytes, while in the string the BOM is one character.
        /// </summary>
        public static int GetBOMLength(string line, Encoding encoding)
        {
            Byte[] bytes = encoding.GetBytes(line);
            if (encoding == Encoding.UTF7 && bytes.Length >= 3)
            {
                return 3;
            }
            if (encoding == Encoding.UTF8 && bytes.Length >= 3)
            {
                return 3;
            }
            if (encoding == Encoding.Unicode && bytes.Length >= 2)
            {
                return 2;
            }
            if (encoding == Encoding.BigEndianUnicode && bytes.Length >= 2)
            {
                return 2;
            }
            if (encoding == Encoding.UTF32 && bytes.Length >= 4)
            {
                return 4;
            }
            return 0;
        }

        /// <summary>
        /// The log filters compare members by this declaration order, 0 to 3, so inserting a member
        /// shifts the thresholds.
        /// </summary>
        public enum LogLevel
        {
            DEBUG,
            INFO,
            Warning,
            ERROR
        }
    }
}
