/*
 * Reads a text file with Encoding.Default and rebuilds it with every line break written as
 * Environment.NewLine. GetLine reads one line at a time and reports whether a break followed it
 * and whether the end was reached.
 */
using System;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Formatting.Helpers
{
    public static class IOHelper
    {
        public static string GetFileContent(string filePath)
        {
            StringBuilder stringBuilder = new StringBuilder();

            using (StreamReader reader = new StreamReader(filePath, Encoding.Default))
            {
                bool isEndOfFile = false;
                bool isLineBreak;
                while (!isEndOfFile)
                {
                    string line;
                    isEndOfFile = GetLine(reader, out line, out isLineBreak);
                    stringBuilder.Append(line);
                    if (isLineBreak)
                    {
                        stringBuilder.Append(Environment.NewLine);
                    }
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Returns true once the end of input is reached. A CR swallows any following CRs and one
        /// LF, so CR LF and CR CR LF each count as one break. An LF stops at once, so two LFs give
        /// an empty line. Example: a CR LF b yields a, with a break, and false, then b, with no
        /// break, and true.
        /// </summary>
        public static bool GetLine(TextReader reader, out string line, out bool isLineBreak)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            StringBuilder stringBuilder = new StringBuilder();
            int symbolCode;
            while (true)
            {
                symbolCode = reader.Read();
                if (symbolCode == -1 || symbolCode == 0x0D || symbolCode == 0x0A)
                {
                    break;
                }
                stringBuilder.Append((char)symbolCode);
            }
            line = stringBuilder.ToString();
            isLineBreak = false;
            if (symbolCode == -1)
            {
                return true;
            }
            isLineBreak = true;
            if (symbolCode == 0x0D)
            {
                do
                {
                    symbolCode = reader.Peek();
                    if (symbolCode != -1 && symbolCode != 0x0D && symbolCode != 0x0A)
                    {
                        break;
                    }
                    symbolCode = reader.Read();
                }
                while (symbolCode != -1 && symbolCode != 0x0A);
                if (symbolCode == -1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
