/*
 * Writes comma-separated rows into a caller-supplied MemoryStream through a StreamWriter. A field
 * is quoted only when it contains a comma, double quote, carriage return or line feed, and any
 * embedded quotes are doubled.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Audit.Reports.Shared
{
    public class CsvFileWriter : IDisposable
    {
        private const int DELIMITER_INDEX = 0;
        private const int QUOTE_INDEX = 1;

        private string m_oneQuote;
        private string m_quotedFormat;
        /// <summary>
        /// Index 0 is the delimiter and index 1 the quote character, as the constants above read
        /// them; the whole array is also the set of characters that triggers quoting.
        /// </summary>
        private char[] m_specialChars = new char[] {',', '"', '\r', '\n'};
        private string m_twoQuotes;
        private StreamWriter m_writer;

        public CsvFileWriter(MemoryStream memStram)
        {
            m_writer = new StreamWriter(memStram);

            char qot = m_specialChars[QUOTE_INDEX];

            m_oneQuote = string.Format("{0}", qot);
            m_twoQuotes = string.Format("{0}{1}", qot, qot);

            // The doubled braces leave a literal {0}, giving a format that wraps its argument in
            // quotes.
            m_quotedFormat = string.Format("{0}{{0}}{1}", qot, qot);
        }

        private char Delimiter
        {
            get { return this.m_specialChars[DELIMITER_INDEX]; }
        }


        #region Public Methods

        /// <summary>
        /// Disposing the StreamWriter flushes buffered rows into the stream and closes it; until
        /// then rows are not guaranteed to be in the stream.
        /// </summary>
        public void Dispose()
        {
            m_writer.Dispose();
        }

        public void WriteRow(IEnumerable<string> columns)
        {
            if (columns == null)
                throw new ArgumentNullException("columns");

            bool first = true;

            foreach (string column in columns)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    m_writer.Write(Delimiter);
                }

                // e.g. a"b,c is written as "a""b,c"; a null field throws NullReferenceException
                // here.
                if (column.IndexOfAny(m_specialChars) == -1)
                {
                    m_writer.Write(column);
                }
                else
                {
                    m_writer.Write(m_quotedFormat, column.Replace(m_oneQuote, m_twoQuotes));
                }
            }

            // Ends each row with the writer's NewLine, which defaults to Environment.NewLine.
            m_writer.WriteLine();

        }

        #endregion
    }
}
