using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols.SqlGrammarSymbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting output clause TokenAST
    /// </summary>
    internal class SqlFormatterOutputClause : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterOutputClause(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // A terminal has no children to search, so it is rejected.
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // OUTPUT always starts a new line; the true flag is passed on to GetFirstTerminal as
            // is.
            TerminalToken firstTerminal = SqlFormatterHelper.GetFirstTerminal(token, true);

            SqlFormatterHelper.ShiftTokenOnNewLine(firstTerminal);

            // Shift Output into next line
            Token tokenInto = token.AsNonterminal.FindTokenNonRecursive(new int[] { (int)SqlGrammarSymbols.INTO });
            // INTO gets a one-step keyword indent, and the decrement after the whole clause ends
            // it with the clause.
            if (tokenInto != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(tokenInto);
                SqlFormatterHelper.SetIndentTag(tokenInto, new KeywordIndentTag(1, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
