/*
 * Describes one text edit as start and end locations with an operation type, a symbol count and a
 * line count.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class TextRange
    {
        /// <summary>
        /// -1 means not given, and LineCount then derives the count on first read.
        /// </summary>
        private int lineCount = -1;
        public TextRange(Location start, Location end, int lineCount, int symbolsCount, OperationTypes operationType)
        {
            Start = start;
            End = end;
            this.lineCount = lineCount;
            SymbolsCount = symbolsCount;
            OperationType = operationType;
        }

        internal Location End { get; }

        internal int EndLineNumber => End.Line;

        internal int EndSymbolNumber => End.Column;

        internal int FirstLineNumber => Start.Line;

        internal int FirstSymbolNumber => Start.Column;

        internal int LineCount
        {
            get
            {
                if (lineCount == -1)
                    lineCount = End.Line - Start.Line + 1;
                return lineCount;
            }
        }

        internal OperationTypes OperationType { get; }

        internal Location Start { get; }

        internal int SymbolsCount { get; }
    }
}
