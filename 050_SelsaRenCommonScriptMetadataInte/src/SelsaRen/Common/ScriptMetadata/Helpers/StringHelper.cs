/*
 * String helpers for SQL text: stripping an N prefix and quotes from literals, quoting names while
 * doubling the closing character, formatting object names, decoding hex strings to bytes and
 * mapping SQL type aliases to type names. The alias table is a static dictionary that is filled on
 * first access under a lock and only read after that.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
	internal static class StringHelper {
		public enum QuoteType {
			SquareBracket,
			DoubleQuote
		}
		/// <summary>
		/// Example: N'it''s' loses the N and both quotes, then '' collapses to ', giving it's.
		/// Doubled quotes collapse only when a matching closing quote was found.
		/// </summary>
		internal static string ExtractQuoteString(this string quotedString) {
			// skip N, n
			if (quotedString.StartsWith("N") || quotedString.StartsWith("n")) {
				quotedString = quotedString.Remove(0, 1);
			}
			if (quotedString.StartsWith("'")) {
				// remove starting charactor
				quotedString = quotedString.Remove(0, 1);
				if (quotedString.EndsWith("'")) {
					// remove trailing charactor
					quotedString = quotedString.Remove(quotedString.Length - 1, 1);

					// replace contingous ' to use actual value
					// only escape ' here
					quotedString = quotedString.Replace("''", "'");
				}
			} else if (quotedString.StartsWith("\"")) {
				// remove starting charactor
				quotedString = quotedString.Remove(0, 1);
				if (quotedString.EndsWith("\"")) {
					// remove trailing charactor
					quotedString = quotedString.Remove(quotedString.Length - 1, 1);

					// replace contingous " to use actual value
					// only escape " here
					quotedString = quotedString.Replace("\"\"", "\"");
				}
			}
			return quotedString;
		}

		/// <summary>
		/// Empty input is returned unquoted. Example with SquareBracket: a]b becomes [a]]b].
		/// </summary>
		internal static string QuoteString(this string s, QuoteType quoteType) {
			if (s != String.Empty) {
				switch (quoteType) {
					case QuoteType.SquareBracket:
						s = String.Format(CultureInfo.InvariantCulture, "[{0}]", s.Replace("]", "]]"));
						break;
					case QuoteType.DoubleQuote:
						s = String.Format(CultureInfo.InvariantCulture, "\"{0}\"", s.Replace("\"", "\"\""));
						break;
				}
			}
			return s;
		}

		internal static string UnquoteObjectName(this string name) {
			var result = name;
			// Only the local copy is passed by ref, so the caller's string reference is not
			// reassigned.
			ObjectName.UnQuoteString(ref result);
			return result;
		}

		/// <summary>
		/// A CaseInsensitiveComparer built with its default constructor compares by the current
		/// thread culture; the result is negative, zero or positive.
		/// </summary>
		internal static int CaseInsensitiveCompareString(string s1, string s2) {
			return s_caseInsensitiveComparer.Compare(s1, s2);
		}

		internal static string ObjectNameToString(ObjectName name, SqlTypes type) {
			// With the SchemedObject flag set, schema dbo and name T give [dbo].[T]; otherwise
			// only [T].
			if ((type & SqlTypes.SchemedObject) > 0) {
				return String.Format(CultureInfo.InvariantCulture, "{0}.{1}",
					QuoteString(name.SchemaName, QuoteType.SquareBracket),
					QuoteString(name.Name, QuoteType.SquareBracket));
			} else {
				return String.Format( CultureInfo.InvariantCulture, "{0}",
												QuoteString( name.Name, QuoteType.SquareBracket ) );
			}
		}

		// convert a hex char to byte
		private static byte Hex2Byte(char ch) {
			if (ch >= 'a' && ch <= 'f') {
				return (byte)((ch - 'a') + 10);
			} else if (ch >= 'A' && ch <= 'F') {
				return (byte)((ch - 'A') + 10);
			} else if (ch >= '0' && ch <= '9') {
				return (byte)(ch - '0');
			}
			// Characters outside 0-9, a-f and A-F count as zero.
			return 0;
		}

		// convert two hex string to one byte
		private static byte Hex2Byte(char ch1, char ch2) {
			byte high = Hex2Byte(ch1);
			byte low = Hex2Byte(ch2);

			// Example: 'A' and 'F' give 10 * 16 + 15 = 175.
			return (byte)((high << 4) + low);
		}

		public static byte[] Hex2Byte(string str) {
			// header
			int start = 0;
			int end = 0;
			if (str.StartsWith("0x")) {
				start = 2;
			}

			// Two characters per byte bound the buffer; it is cut down to the bytes actually
			// written after the loop.
			byte[] rawData = new byte[str.Length / 2];

			while (start < str.Length) {
				char ch1 = str[start++];
				// Backslashes and line breaks between digits are skipped, so wrapped hex text
				// decodes as one run. Example: 0x1F starts at index 2 and yields the single byte
				// 31.
				while (ch1 == '\\' || ch1 == '\r' || ch1 == '\n') {
					ch1 = str[start++];
				}

				char ch2 = str[start++];
				while (ch2 == '\\' || ch2 == '\r' || ch2 == '\n') {
					ch2 = str[start++];
				}

				rawData[end++] = Hex2Byte(ch1, ch2);
			}
			Array.Resize(ref rawData, end);

			return rawData;
		}

		private static readonly System.Collections.CaseInsensitiveComparer s_caseInsensitiveComparer = new System.Collections.CaseInsensitiveComparer();

		private static readonly Dictionary<string, string> s_sqlTypeAliases = new Dictionary<string, string>();
		private static Dictionary<string, string> SqlTypeAliases {
			get {
				lock (s_sqlTypeAliases) {
					// The table is filled once, on first access; the lock keeps concurrent first
					// callers from adding the same keys twice, which Add would reject.
					if (s_sqlTypeAliases.Count == 0) 
					{
						s_sqlTypeAliases.Add("BINARY VARYING", "varbinary");
						s_sqlTypeAliases.Add("CHAR VARYING", "varchar");
						s_sqlTypeAliases.Add("CHARACTER", "char");
						s_sqlTypeAliases.Add("CHARACTER VARYING", "varchar");
						s_sqlTypeAliases.Add("DEC", "decimal");
						s_sqlTypeAliases.Add("DOUBLE PRECISION", "float");
						s_sqlTypeAliases.Add("INTEGER", "int");
						s_sqlTypeAliases.Add("NATIONAL CHARACTER", "nchar");
						s_sqlTypeAliases.Add("NATIONAL CHAR", "nchar");
						s_sqlTypeAliases.Add("NATIONAL CHARACTER VARYING", "nvarchar");
						s_sqlTypeAliases.Add("NATIONAL CHAR VARYING", "nvarchar");
						s_sqlTypeAliases.Add("NATIONAL TEXT", "ntext");
						s_sqlTypeAliases.Add("ROWVERSION", "timestamp");
						s_sqlTypeAliases.Add("NCHARACTER VARYING", "nvarchar");
					}
				}
				return s_sqlTypeAliases;
			}
		}
		internal static string GetTypeNameByAlias(string alias) {
			if (string.IsNullOrEmpty(alias)) {
				return alias;
			}
			String typeName;
			// Keys are upper case, so the alias is upper-cased before lookup: integer maps to int.
			// Unknown aliases are returned as given, as are null and empty ones.
			if (SqlTypeAliases.TryGetValue(alias.ToUpperInvariant(), out typeName)) {
				return typeName;
			}

			return alias;

		}
	}
}
