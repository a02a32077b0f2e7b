using System.Drawing;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Contains range information
    /// </summary>
    internal class TextRange
    {
        /// <summary>
        /// X holds the symbol position and Y the line, as the properties below show.
        /// </summary>
        private readonly Point start;
        private readonly Point end;
        /// <summary>
        /// -1 means not yet known. LineCount then derives the value from the points.
        /// </summary>
        private int lineCount = -1;
        private readonly int symbolsCount;
        private readonly Enums.OperationTypes operationType;

        public TextRange(Point start,
            Point end,
            int lineCount,
            int symbolsCount,
            Enums.OperationTypes operationType)
        {
            this.start = start;
            this.end = end;
            this.lineCount = lineCount;
            this.symbolsCount = symbolsCount;
            this.operationType = operationType;
        }

        /// <summary>
        /// Start point
        /// </summary>
        internal Point Start
        {
            get { return start; }
        }

        /// <summary>
        /// End point
        /// </summary>
        internal Point End
        {
            get { return end; }
        }

        /// <summary>
        /// Lines count
        /// </summary>
        internal int LineCount
        {
            get
            {
                if (lineCount == -1)
                {
                    // The count includes both end lines: start.Y 3 and end.Y 5 give 3. It is
                    // computed once and cached.
                    lineCount = end.Y - start.Y + 1;
                }
                return lineCount;
            }
        }

        /// <summary>
        /// Symbols count
        /// </summary>
        internal int SymbolsCount
        {
            get { return symbolsCount; }
        }

        /// <summary>
        /// Represents first line in text range
        /// </summary>
        internal int FirstLineNumber
        {
            get { return start.Y; }
        }

        /// <summary>
        /// Represents last line in text range
        /// </summary>
        internal int EndLineNumber
        {
            get { return end.Y; }
        }

        /// <summary>
        /// Represents first symbol in text range
        /// </summary>
        internal int FirstSymbolNumber
        {
            get { return start.X; }
        }

        /// <summary>
        /// Represents last symbol in text range
        /// </summary>
        internal int EndSymbolNumber
        {
            get { return end.X; }
        }

        /// <summary>
        /// Operation type
        /// </summary>
        internal Enums.OperationTypes OperationType
        {
            get { return operationType; }
        }
    }
}
