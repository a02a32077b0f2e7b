/*
 * Turns text into forms for display and naming. GetPrintableText writes control and whitespace
 * characters as visible escape sequences through GetPrintableCharacter. GetString builds a string
 * from a SimpleArray of chars. ConvertToCamelCase lowercases the text, splits it at the separators
 * from GetWordsSeparators (keeping each separator as its own part) and capitalizes the first
 * letter of each part.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Properties;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	public static class StringHelper
	{
		/// <summary>
		/// Built on first use and cached; kept sorted with TokenNames.CaseInsensitiveComparer
		/// because SplitOnParts binary-searches it with the same comparer.
		/// </summary>
		private static char[] s_separators;

		/// <summary>
		/// Gets the string representing "printable" text (not containing any garbage symbols like new line).
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns>Printable form of text</returns>
		public static string GetPrintableText(string text)
		{
			var sb = new StringBuilder(1024);

			if (text == null)
				return "[~NULL~]";

			if (text.Length == 0)
				return "[~EMPTY~]";

			sb.Remove(0, sb.Length);

			// Ugly hack:
			var newLength = 0;
			// Each escaped character adds 3 to the estimate. That is exact for a space ("\x20" is
			// 4 chars) and more than needed for the 2-char escapes. For example, "a b" gives 3 + 3
			// = 6, and the output "a\x20b" is 6 chars.
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\a' || text[i] == '\b' || text[i] == '\f' || text[i] == '\v' || 
					text[i] == '\t' || text[i] == '\n' || text[i] == '\r' || text[i] == ' ')
				{
					newLength += 3;
				}
			}

			var idealLength = text.Length + newLength; 
			if (sb.Capacity < idealLength)
			{
				sb = new StringBuilder(idealLength);
			}

			foreach (char symbol in text)
			{
				if (symbol == '\a' || symbol == '\b' || symbol == '\f' || symbol == '\v' ||
					symbol == '\t' || symbol == '\n' || symbol == '\r' || symbol == ' ')
				{
					sb.Append(GetPrintableCharacter(symbol));
				}
				else
				{
					sb.Append(symbol);
				}
			}

			return sb.ToString();
		}

		public static string GetString(SimpleArray<char> charArray)
		{
			if (charArray == null)
			{
				throw new ArgumentNullException("charArray");
			}

			// Only the first Length elements are used; with no storage, GetElementArray gives an
			// empty array and Length is 0, so the result is "".
			return new string(charArray.GetElementArray(), 0, charArray.Length);
		}

		/// <summary>
		/// Example: "FOO_bar baz" becomes "foo_bar baz", splits into "foo", "_", "bar", " ", "baz"
		/// and joins as "Foo_Bar Baz". A part with no letter stays unchanged, and "1st" becomes
		/// "1St".
		/// </summary>
		internal static string ConvertToCamelCase(string text)
		{
			text = text.ToLowerInvariant();
			var sb = new StringBuilder();

			foreach (string localText in SplitOnParts(text))
			{
				string part = localText;
				int letterIndex = GetFirstLetterIndex(part);
				if (letterIndex >= 0)
				{
					char[] tempArray = part.ToCharArray();
					tempArray[letterIndex] = Char.ToUpper(tempArray[letterIndex], CultureInfo.InvariantCulture);
					part = new string(tempArray);
				}

				sb.Append(part);
			}

			return sb.ToString();
		}

		internal static char[] GetWordsSeparators()
		{
			if (s_separators == null)
			{
				// space needs for List/Dictionary names
				s_separators = new[] { ' ', '_' };

				Array.Sort(s_separators, TokenNames.CaseInsensitiveComparer);
			}

			return s_separators;
		}

		private static int GetFirstLetterIndex(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				if (Char.IsLetter(text, i))
				{
					return i;
				}
			}

			return -1;
		}

		private static string GetPrintableCharacter(char character)
		{
			switch (character)
			{
				case '\a':
					return @"\a";
				case '\b':
					return @"\b";
				case '\f':
					return @"\f";
				case '\v':
					return @"\v";
				case '\t':
					return @"\t";
				case '\n':
					return @"\n";
				case '\r':
					return @"\r";
				case ' ':
					return @"\x20";
				default:
					// Reached only for characters outside the list above, which GetPrintableText
					// filters out before calling.
					throw new InvalidArgumentException(Resources.NOTSUPPORTCHAR, character);
			}
		}

		private static IEnumerable<string> SplitOnParts(string text)
		{
			var results = new List<string>();

			var sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (Array.BinarySearch(GetWordsSeparators(), text[i], TokenNames.CaseInsensitiveComparer) >= 0)
				{
					if (sb.Length > 0)
					{
						results.Add(sb.ToString());
						sb = new StringBuilder();
					}
					results.Add(text[i].ToString());
				}
				else
				{
					sb.Append(text[i]);
				}
			}

			if (sb.Length > 0)
			{
				results.Add(sb.ToString());
			}

			return results.ToArray();
		}
	}
}
