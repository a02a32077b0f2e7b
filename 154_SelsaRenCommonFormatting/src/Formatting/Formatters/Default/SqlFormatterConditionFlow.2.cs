using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// MSSQL formatter: rule that provide Conditional Flow rule implementation
    /// </summary>
    internal class SqlFormatterConditionFlow : Base.Formatter
    {
        private const int BEGIN_SYMBOL_INDEX = 234;
        private const int QUERY_SYMBOL_INDEX = 2478;

        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterConditionFlow(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Main format method of current formatter class. Applied tag is differ from token symbol.
        /// </summary>
        /// <param name="token">Token to be formatted</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, Base.FormattingContext formattingContext)
        {
            // Only queries directly under this statement are visited; nested control-flow
            // statements handle their own bodies.
            var queryTokenList = token.AsNonterminal.FindTokensNonRecursive(QUERY_SYMBOL_INDEX);

            foreach (var t in queryTokenList)
            {
                // A query that starts with BEGIN is left to the BEGIN...END rule, so it is not
                // indented twice.
                if (queryTokenList != null && (t.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index != BEGIN_SYMBOL_INDEX)
                {
                    //we must check if current query is inside IF(); and indent it without increasing indentation of whole IF
                    SqlFormatterHelper.SetIndentTag(t, new RelativeIndentTag(token, options.ConditionBodyStatementIndent ? options.ConditionBodyStatementIndentSize : 0, options, IndentApplyType.Before));
                }
            }
        }
    }
}
