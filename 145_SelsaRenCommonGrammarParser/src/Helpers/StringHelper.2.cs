using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Exceptions;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	/// <summary>
	/// Provides helper methods that manipulate various string objects.
	/// </summary>
	public static class StringHelper
	{
		#region Fields
		/// <summary>
		/// Starting capacity of the builder; longer results get a builder sized to fit.
		/// </summary>
		private const int RESULT_BUFFER_SIZE = 1024;

		/// <summary>
		/// Filled on first use and then reused; it must stay sorted by the same comparer used in
		/// the binary search.
		/// </summary>
		private static char[] s_separators;
		#endregion

		#region Methods
		/// <summary>
		/// Gets printable text for an input text.
		/// </summary>
		/// <param name="text">The input text to process.</param>
		/// <returns>The printable text.</returns>
		public static string GetPrintableText(string text)
		{
			// Created before the null and empty checks, so those early returns discard it.
			StringBuilder sb = new StringBuilder(RESULT_BUFFER_SIZE);
			if (text == null)
			{
				return "[~NULL~]";
			}
			if (text.Length == 0)
			{
				return "[~EMPTY~]";
			}
			sb.Remove(0, sb.Length);

			// Count the text length
			int escapeCount = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\a' || text[i] == '\b' || text[i] == '\f' ||
					text[i] == '\v' || text[i] == '\t' || text[i] == '\n' ||
					text[i] == '\r' || text[i] == ' ')
				{
					// Each escaped character becomes a four-character sequence such as \x20, so
					// three extra characters are reserved for it.
					escapeCount += 3; // Escape characters locate increase the buffer length
				}
			}
			int bufferLength = text.Length + escapeCount;

			// Validate capacity of the buffer
			if (sb.Capacity < bufferLength)
			{
				// The replacement builder is sized to the exact result length, so no reallocation
				// happens while appending.
				sb = new StringBuilder(bufferLength);
			}
			// Reflect escape characters
			foreach (char c in text)
			{
				// Only the eight mapped characters are escaped; any other character is kept as it is.
				if (c == '\a' || c == '\b' || c == '\f' || c == '\v' ||
					c == '\t' || c == '\n' || c == '\r' || c == ' ')
				{
					sb.Append(GetPrintableCharacter(c));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}// GetPrintableText method

		/// <summary>
		/// Gets the string representation of the character array.
		/// </summary>
		/// <param name="charArray">The character array to convert.</param>
		/// <returns>The string representation of the <paramref name="charArray"/>.</returns>
		public static string GetString(SimpleArray<char> charArray)
		{
			if (charArray == null)
			{
				throw new ArgumentNullException("charArray");
			}
			// Only the used length is read, since the storage can be longer.
			return new String(charArray.GetElementArray(), 0, charArray.Length);
		}// GetString method

		/// <summary>
		/// Gets words separators.
		/// </summary>
		/// <returns></returns>
		internal static char[] GetWordsSeparators()
		{
			if (s_separators == null)
			{
				s_separators = new char[] { ' ', '_' };
				// Sorted so that SplitOnParts can use a binary search with the same comparer.
				Array.Sort(s_separators, TokenNames.CaseInsensitiveComparer);
			}
			return s_separators;
		}// GetWordsSeparators method

		/// <summary>
		/// Converts a text to Camel Case.
		/// </summary>
		/// <param name="text">The text to convert.</param>
		/// <returns>A Camel Case equivalent of the specified <paramref name="text"/>.</returns>
		internal static string ConvertToCamelCase(string text)
		{
			// Lowercasing first means only the first letter of each part ends up in upper case,
			// e.g. "ORDER_BY" becomes "Order_By".
			text = text.ToLowerInvariant();
			StringBuilder camelCaseText = new StringBuilder();
			foreach (string wordToken in SplitOnParts(text))
			{
				string camelCaseToken = wordToken;
				// A part with no letter, such as a separator or a number, is kept unchanged.
				int index = GetFirstLetterIndex(camelCaseToken);
				if (index >= 0)
				{
					char[] chars = camelCaseToken.ToCharArray();
					chars[index] = Char.ToUpper(chars[index], CultureInfo.InvariantCulture);
					camelCaseToken = new string(chars);
				}
				camelCaseText.Append(camelCaseToken);
			}
			return camelCaseText.ToString();
		}// ConvertToCamelCase method

		/// <summary>
		/// Returns -1 when the text has no letter.
		/// </summary>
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
		}// GetFirstLetterIndex method

		private static IEnumerable<string> SplitOnParts(string text)
		{
			List<string> partList = new List<string>();
			StringBuilder parts = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char[] separators = GetWordsSeparators();
				// Each separator becomes its own part, so separators are kept in the converted
				// text.
				if (Array.BinarySearch(separators, text[i], TokenNames.CaseInsensitiveComparer) >= 0)
				{
					if (parts.Length > 0)
					{
						partList.Add(parts.ToString());
						parts = new StringBuilder();
					}
					partList.Add(text[i].ToString());
				}
				else
				{
					parts.Append(text[i]);
				}
			}
			if (parts.Length > 0)
			{
				partList.Add(parts.ToString());
			}
			return partList.ToArray();
		}// SplitOnParts method

		/// <summary>
		/// Gets char representation.
		/// </summary>
		/// <param name="character">The character to process.</param>
		/// <returns>The printable text for the specified characater.</returns>
		private static string GetPrintableCharacter(char character)
		{
			// Returns the two-character escape seen in source text; the space gets a hexadecimal
			// escape so that it shows up.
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
					// Only the eight characters above are supported; any other character throws.
					throw new InvalidArgumentException(Properties.Resources.NOTSUPPORTCHAR, character);
			}
		}// GetPrintableCharacter method
		#endregion
	}// StringHelper
}// SelsaRen.Common.GrammarParser.Helpers
