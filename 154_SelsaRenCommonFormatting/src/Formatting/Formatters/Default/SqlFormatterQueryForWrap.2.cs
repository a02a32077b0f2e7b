using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting query_for_XML token
    /// </summary>
    internal class SqlFormatterQueryForWrap : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterQueryForWrap(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            TerminalToken modifyToken = token.AsNonterminal.LeftmostTerminalNonComment;
            // A clause starting with FOR is left alone; any other start anchors its contents at
            // its own column, an offset of 0, until the token ends.
            if ((modifyToken != null) && (modifyToken.Symbol.Index != (int)GrammarParser.SqlGrammarSymbols.SqlGrammarSymbols.FOR))
            {
                SqlFormatterHelper.SetIndentTag(modifyToken, new RelativeIndentTag(modifyToken, 0, options, IndentApplyType.After));
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
