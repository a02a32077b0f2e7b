/*
 * Static helper methods for converting between bytes and hex text, detecting text encodings from a
 * file's leading bytes, searching substrings, testing numeric runtime types and gating log calls
 * by level. The methods don't depend on each other. The only shared state is the static Level
 * field, which each Log method checks first. GetFileEncoding tests a fixed set of five encodings,
 * while GetFileEncodingFull tests every encoding the system reports that has a preamble.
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
		/// Threshold for the Log methods. A call gets past its guard only when its own level is at
		/// or above this value in LogLevel declaration order.
		/// </summary>
		public static Helpers.LogLevel Level = LogLevel.DEBUG;

		public static string ByteArrayToHexString(byte[] bytes)
		{
			if (bytes == null)
				throw new ArgumentException("The byte array is empty.");
			string str = "";
			((IEnumerable<byte>)bytes).ToList<byte>().ForEach((Action<byte>)(b => str = string.Format("{0}{1}", (object)str, (object)b.ToString("X2"))));
			return str;
		}

		/// <summary>
		/// The result depends only on which encoding is passed and on the length of the encoded
		/// line, not on the actual byte values. Use TextStartsWithBOM to learn whether a mark is
		/// really present.
		/// </summary>
		public static int GetBOMLength(string line, Encoding encoding)
		{
			byte[] bytes = encoding.GetBytes(line);
			if (encoding == Encoding.UTF7 && bytes.Length >= 3 || encoding == Encoding.UTF8 && bytes.Length >= 3)
				return 3;
			if (encoding == Encoding.Unicode && bytes.Length >= 2 || encoding == Encoding.BigEndianUnicode && bytes.Length >= 2)
				return 2;
			return encoding == Encoding.UTF32 && bytes.Length >= 4 ? 4 : 0;
		}

		public static Encoding GetFileEncoding(string filename)
		{
			byte[] numArray = new byte[4];
			using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				// A file shorter than four bytes leaves the rest of the buffer zeroed. An empty
				// file therefore matches no pattern and gets ASCII.
				int num = (int)fileStream.Read(numArray, 0, 4);
				fileStream.Close();
			}
			// Patterns are tried in this order, and ASCII is the fallback when none matches.
			return numArray[0] == (byte)43 && numArray[1] == (byte)47 && numArray[2] == (byte)118 ? Encoding.UTF7 : (numArray[0] == (byte)239 && numArray[1] == (byte)187 && numArray[2] == (byte)191 ? Encoding.UTF8 : (numArray[0] == byte.MaxValue && numArray[1] == (byte)254 ? Encoding.Unicode : (numArray[0] == (byte)254 && numArray[1] == byte.MaxValue ? Encoding.BigEndianUnicode : (numArray[0] == (byte)0 && numArray[1] == (byte)0 && numArray[2] == (byte)254 && numArray[3] == byte.MaxValue ? Encoding.UTF32 : Encoding.ASCII))));
		}

		public static Encoding GetFileEncodingFull(string path)
		{
			if (path == null)
				throw new ArgumentNullException(nameof(path));
			// Keeps only the system's encodings that declare a non-empty preamble, paired with
			// that preamble.
			var array = Encoding.GetEncodings().Select(e => e.GetEncoding()).Select(e => new { Encoding = e, Preamble = e.GetPreamble() }).Where(e => e.Preamble.Any()).ToArray();
			int length = array.Max(e => e.Preamble.Length);
			byte[] buffer = new byte[length];
			// Reads as many bytes as the longest preamble, or the whole file if it is shorter.
			using (FileStream fileStream = File.OpenRead(path))
				fileStream.Read(buffer, 0, (int)Math.Min((long)length, fileStream.Length));
			// The first encoding whose preamble is a prefix of the buffer wins. If one preamble
			// begins with another, the system's listing order decides. Encoding.Default is
			// returned when nothing matches.
			return array.Where(enc => enc.Preamble.SequenceEqual(buffer.Take(enc.Preamble.Length))).Select(enc => enc.Encoding).FirstOrDefault() ?? Encoding.Default;
		}

		public static byte[] HexStringToByteArray(string hex)
		{
			if (string.IsNullOrWhiteSpace(hex))
				throw new ArgumentException("The HEX string is empty.");
			// Even length: each pair of characters becomes one byte. Characters that aren't hex
			// make Convert.ToByte throw FormatException.
			if (hex.Length % 2 == 0)
				return ((IEnumerable<int>)Enumerable.Range(0, hex.Length)).Where<int>((Func<int, bool>)(x => x % 2 == 0)).Select<int, byte>((Func<int, byte>)(x => Convert.ToByte(hex.Substring(x, 2), 16))).ToArray<byte>();
			// Odd length: the pairs before the last character are parsed, then the last character
			// becomes a byte on its own. For example, "ABC" yields {0xAB, 0x0C}.
			byte[] second = ((IEnumerable<int>)Enumerable.Range(0, hex.Length - 1)).Where<int>((Func<int, bool>)(x => x % 2 == 0)).Select<int, byte>((Func<int, byte>)(x => Convert.ToByte(hex.Substring(x, 2), 16))).ToArray<byte>();
			byte num = Convert.ToByte(hex.Substring(hex.Length - 1), 16);
			List<byte> byteList = new List<byte>();
			byteList.AddRange((IEnumerable<byte>)second);
			byteList.Add(num);
			return byteList.ToArray();
		}

		/// <summary>
		/// Collects overlapping matches, so searching "aaa" for "aa" gives [0, 1]. An empty value
		/// matches at every index from startIndex to Length - 1.
		/// </summary>
		public static int[] IndexOfAll(this string obj, string value, int startIndex = 0)
		{
			List<int> intList = new List<int>();
			do
			{
				startIndex = obj.IndexOf(value, startIndex);
				if (startIndex >= 0)
				{
					intList.Add(startIndex);
					// Advancing by only one character is what lets matches overlap.
					++startIndex;
				}
				else
					break;
			}
			while (startIndex < obj.Length);
			return intList.ToArray();
		}

		/// <summary>
		/// Classifies by the TypeCode of the runtime type. An enum reports its underlying integer
		/// code and so counts. Char and Boolean don't count. A null argument throws when GetType is
		/// called.
		/// </summary>
		public static bool IsIntegerType(this object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
					return true;
				default:
					return false;
			}
		}

		public static bool IsNumericType(this object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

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

		public static bool IsStringHex(string text)
		{
			string hexDigits = "0123456789ABCDEFabcdef";
			// True only when every ASCII-encoded byte is a hex digit. An empty string gives true,
			// and non-ASCII characters encode to '?' and give false.
			return ((IEnumerable<byte>)Encoding.ASCII.GetBytes(text)).All<byte>((Func<byte, bool>)(a => ((IEnumerable<char>)hexDigits).Any<char>((Func<char, bool>)(d => (int)d == (int)a))));
		}

		public static void LogDebug(string message)
		{
			// With the default DEBUG level, this guard never returns early.
			if (Helpers.Level > Helpers.LogLevel.DEBUG)
				return;
			string.Format("{0:yyyy.MM.dd HH:mm:ss} [DEBUG] {1}", (object)DateTime.Now, (object)message);
		}

		public static void LogError(string message)
		{
			if (Helpers.Level > Helpers.LogLevel.ERROR)
				return;
			string.Format("{0:yyyy.MM.dd HH:mm:ss} [ERROR] {1}", (object)DateTime.Now, (object)message);
		}

		public static void LogInfo(string message)
		{
			if (Helpers.Level > Helpers.LogLevel.INFO)
				return;
			string.Format("{0:yyyy.MM.dd HH:mm:ss} [INFO ] {1}", (object)DateTime.Now, (object)message);
		}

		/// <summary>
		/// Uppercase with no padding, so 255 gives "FF". Negative values print in 64-bit two's
		/// complement, so -1 gives sixteen F digits.
		/// </summary>
		public static string NumberToHex(long number) => number.ToString("X");

		/// <summary>
		/// GetBytes emits no preamble, so this is true only when the line itself begins with the
		/// byte-order-mark character encoded in that encoding.
		/// </summary>
		public static bool TextStartsWithBOM(string line, Encoding encoding)
		{
			byte[] bytes = encoding.GetBytes(line);
			if (encoding == Encoding.UTF7 && bytes.Length >= 3)
				return bytes[0] == (byte)43 && bytes[1] == (byte)47 && bytes[2] == (byte)118;
			if (encoding == Encoding.UTF8 && bytes.Length >= 3)
				return bytes[0] == (byte)239 && bytes[1] == (byte)187 && bytes[2] == (byte)191;
			if (encoding == Encoding.Unicode && bytes.Length >= 2)
				return bytes[0] == byte.MaxValue && bytes[1] == (byte)254;
			if (encoding == Encoding.BigEndianUnicode && bytes.Length >= 2)
				return bytes[0] == (byte)254 && bytes[1] == byte.MaxValue;
			return encoding == Encoding.UTF32 && bytes.Length >= 4 && (bytes[0] == (byte)0 && bytes[1] == (byte)0 && bytes[2] == (byte)254 && bytes[3] == byte.MaxValue);
		}

		/// <summary>
		/// The Log guards compare these values with &gt;, so the declaration order sets the
		/// severity ranking.
		/// </summary>
		public enum LogLevel
		{
			DEBUG,
			INFO,
			ERROR,
		}
	}
}
