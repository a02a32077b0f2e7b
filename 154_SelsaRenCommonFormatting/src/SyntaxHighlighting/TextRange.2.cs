using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Immutable record of one edit: its start and end locations, its size, and whether text was
    /// added or removed. TextChangeCollector builds these from explicit edits and from whole-text
    /// diffs.
    /// </summary>
    internal class TextRange
    {
        #region Fields

        private readonly Location start;
        private readonly Location end;
        private readonly int symbolsCount;
        private readonly OperationTypes operationType;

        #endregion

        public TextRange(Location start, Location end, int lineCount, int symbolsCount, OperationTypes operationType)
        {
            this.start = start;
            this.end = end;
            this.lineCount = lineCount;
            this.symbolsCount = symbolsCount;
            this.operationType = operationType;
        }

        internal Location Start
        {
            get { return start; }
        }

        internal Location End
        {
            get { return end; }
        }

        /// <summary>
        /// This initializer runs before the constructor body, which always overwrites it. The lazy
        /// end.Line - start.Line + 1 count applies only when the caller passed -1.
        /// </summary>
        private int lineCount = -1;

        internal int LineCount
        {
            get
            {
                if (lineCount == -1)
                    lineCount = end.Line - start.Line + 1;
                return lineCount;
            }
        }

        /// <summary>
        /// Passed in by the creator. TextChangeCollector sets it as the difference between the end
        /// and start positions.
        /// </summary>
        internal int SymbolsCount
        {
            get { return symbolsCount; }
        }

        internal int FirstLineNumber
        {
            get
            {
                return start.Line;
            }
        }

        internal int EndLineNumber
        {
            get { return end.Line; }
        }

        /// <summary>
        /// Reports columns, whereas SymbolsCount comes from absolute positions, so the two are not
        /// comparable.
        /// </summary>
        internal int FirstSymbolNumber
        {
            get { return start.Column; }
        }

        internal int EndSymbolNumber
        {
            get { return end.Column; }
        }

        internal OperationTypes OperationType
        {
            get { return operationType; }
        }
    }
}
