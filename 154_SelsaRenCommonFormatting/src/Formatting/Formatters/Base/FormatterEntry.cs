using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.Formatting.Nodes;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
    /// <summary>
    /// Represents a mapping from a token to a formatter.
    /// In order for formatting to be performed on a given token, there needs to be a formatter entry for that token.
    /// Formatter entries can be construted manually, and mapped to a token index in the grammar. This is very flexible as it allows for
    /// combinations that overlaps. It is also possible to map a formatter entry to token index 0, which means that the formatter will always
    /// kick in, for all tokens.
    /// This is a more general way to perform formatting.
    /// </summary>
    internal class FormatterEntry
    {
        /// <summary>
        /// Index 0 means the formatter applies to every token, as the class summary states.
        /// </summary>
        private readonly int tokenIndex;
        private readonly IFormatter formatter;

        /// <summary>
        /// Grammar we use for formatting. Its symbol table information is used for logging purposes.
        /// </summary>
        private readonly Grammar grammar;

        /// <summary>
        /// Initializes a new instance of the FormatterEntry class.
        /// </summary>
        /// <param name="formatter">The formatter.</param>
        /// <param name="grammar">The grammar.</param>
        internal FormatterEntry(IFormatter formatter, Grammar grammar): this(0, formatter, grammar)
        {

        }

        /// <summary>
        /// Initializes a new instance of the formatter.
        /// </summary>
        /// <param name="tokenIndex">The token index that this formatter is to be applied on.</param>
        /// <param name="formatter">The formatter.</param>
        /// <param name="grammar">The grammar.</param>
        internal FormatterEntry(int tokenIndex, IFormatter formatter, Grammar grammar)
        {
            this.tokenIndex = tokenIndex;
            this.formatter = formatter;
            this.grammar = grammar;
        }

        /// <summary>
        /// Gets the token index for this format.
        /// </summary>
        internal int TokenIndex
        {
            get { return tokenIndex; }
        }

        /// <summary>
        /// Gets Formatter.
        /// </summary>
        internal IFormatter Formatter
        {
            get 
            {
                return formatter;
            }
        }

        /// <summary>
        /// Gets the current FormatterEntry as a string.
        /// </summary>
        /// <returns>The instance FormatterEntry as a string.</returns>
        public override string ToString()
        {
            // Looks the index up in the grammar's symbol table; an index outside that table makes
            // this call fail.
            return string.Format(CultureInfo.InvariantCulture, "[{0}] applied to token [{1}] [{2}]", formatter, this.tokenIndex, this.grammar.GetSymbolTable()[this.tokenIndex]);            
        }
    }
}
