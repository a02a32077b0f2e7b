using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Comply.Shared.Reports
{
    /// <summary>
    /// Common properties and methods for CSV file parsing
    /// </summary>
    public abstract class CsvFileCommon
    {
        /// <summary>
        /// Index of the delimiter in SpecialChars. Delimiter and Quote read and write the array
        /// directly, so the IndexOfAny check always sees their current values.
        /// </summary>
        private const int DelimiterIndex = 0;

        private const int QuoteIndex = 1;

        /// <summary>
        /// Field delimiter
        /// </summary>
        public char Delimiter
        {
            get { return SpecialChars[DelimiterIndex]; }
            // Changing the delimiter affects only rows written afterwards. Rows already appended
            // keep the old one.
            set { SpecialChars[DelimiterIndex] = value; }
        }
        /// <summary>
        /// Quoation character
        /// </summary>
        public char Quote
        {
            get { return SpecialChars[QuoteIndex]; }
            set { SpecialChars[QuoteIndex] = value; }
        }

        /// <summary>
        /// Special characters in a CSV file: Delimiter, Quote, New Line
        /// </summary>
        protected char[] SpecialChars = new char[] { ',', '"', '\r', '\n' };
    }

    /// <summary>
    /// Encapsulates a System.Text.StringBuilder that provides methods for writing CSV file
    /// </summary>
    public class CsvStringBuilder : CsvFileCommon
    {
        private StringBuilder StringBuilder;

        private string OneQuote;

        private string TwoQuotes;

        private string QuotedFormat;

        /// <summary>
        /// The new CSV instance
        /// </summary>
        public CsvStringBuilder()
        {
            StringBuilder = new StringBuilder();
        }

        /// <summary>
        /// Write a row to the CSV file.
        /// </summary>
        /// <param name="columns">Fields to write</param>
        /// <exception cref="ArgumentNullException"> if columns is null</exception>
        public void WriteRow(IEnumerable<string> columns)
        {
            if (columns == null) throw new ArgumentNullException("columns");

            // Get correct special chars in case they were changed
            if (OneQuote == null || OneQuote[0] != Quote)
            {
                // The cached quote strings are rebuilt only when Quote differs from the cached
                // one. Delimiter is read fresh for every column.
                OneQuote = string.Format("{0}", Quote);
                TwoQuotes = string.Format("{0}{0}", Quote);
                // With '"' this yields "\"{0}\"", because "{{0}}" escapes to a literal {0}
                // placeholder.
                QuotedFormat = string.Format("{0}{{0}}{0}", Quote);
            }

            // First column
            var firstColumn = true;
            // An empty sequence writes only a line break.
            foreach (var column in columns)
            {
                if (firstColumn)
                {
                    firstColumn = false;
                }
                else
                {
                    // Not first column, so add the delimiter
                    StringBuilder.Append(Delimiter);
                }
                // A null element throws NullReferenceException here; only the sequence itself is
                // checked for null.
                if (column.IndexOfAny(SpecialChars) == -1)
                {
                    // There are no special characters.
                    StringBuilder.Append(column);
                }
                else
                {
                    // Doubles embedded quotes and wraps the field, e.g. a,"b becomes "a,""b".
                    StringBuilder.Append(string.Format(QuotedFormat, column.Replace(OneQuote, TwoQuotes)));
                }
            }

            // Ends the row with Environment.NewLine.
            StringBuilder.AppendLine();
        }

        /// <summary>
        /// Return a string representation of the instance
        /// </summary>
        /// <returns>String representation of this instance</returns>
        public override string ToString()
        {
            return StringBuilder.ToString();
        }
    }
}
