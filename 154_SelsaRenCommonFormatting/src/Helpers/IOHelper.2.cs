using System;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Formatting.Helpers 
{
	/// <summary>
	/// Provides a set static helper methods related to I/O.
	/// </summary>
	public static class IOHelper 
	{
		/// <summary>
		/// Gets file content, automatically handling the end-of-line character, which can be
		/// \n, \r\n, \r or a combination.
		/// </summary>
		/// <param name="filePath">The path of the file to get content of.</param>
		public static string GetFileContent(string filePath) 
		{
			// Every line break found, whatever its style, is written back as Environment.NewLine.
			StringBuilder file = new StringBuilder();

			using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
			{
				bool isEndOfFile = false;
				while (!isEndOfFile) 
				{
					bool isSeparator;
					string nextLine;
					isEndOfFile = GetLine(sr, out nextLine, out isSeparator);
					file.Append(nextLine);
					// No separator is appended after the final line, so a file without a trailing
					// break gains none.
					if (isSeparator) 
					{
						file.Append(Environment.NewLine);
					}
				}
				return file.ToString();
			}
		}
		
		/// <summary>
		/// Reads line from current <see cref="TextReader"/>. Supported line termination
		/// characters are <c>'\r'</c> (0xD), <c>'\n'</c> (0xA), and <c>"\r\n"</c> sequence.
		/// </summary>
		/// <param name="reader">Source of characters <see cref="TextReader"/>.</param>
		/// <param name="line">Line that will be returned.</param>
		/// <param name="isLineBreak">If endline has been reached returned value is <c>true</c>.</param>
		/// <returns>The value is <c>true</c> when stream end has been reached.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is null.</exception>
		public static bool GetLine(TextReader reader, out string line, out bool isLineBreak)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// read value
			StringBuilder sb = new StringBuilder();
			int value;
			while (true)
			{
				value = reader.Read();

				// Both CR and LF end a line; the terminator itself is never appended to the line.
				if (value == -1 || value == '\r' || value == '\n')
					break;

				sb.Append((char)value);
			}

			line = sb.ToString();

			// if destination is end evaluate line
			isLineBreak = false;
			// End of stream with no terminator: the line text is still returned, with isLineBreak
			// false.
			if (value == -1)
				return true;

			// if line break is end of stream ok
			isLineBreak = true;

			// peek next character if is '\n'
			if (value == '\r')
			{
				// After a CR, further CRs are consumed until an LF or another character, so
				// "\r\r\n" counts as one break.
				do
				{
					value = reader.Peek();

					// Only CR or LF are consumed here; any other character is left in the reader
					// to start the next line.
					if (value == -1 || value != '\r' && value != '\n')
						break;

					value = reader.Read();

				} while (value != -1 && value != '\n');

				// A break that runs up to end of stream reports both isLineBreak and end-of-file
				// as true.
				if (value == -1)
					return true;
			}

			return false;
		}
	}
}
