using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// MSSQL formatter: rule that provide Alter Table Clause rule implementation
    /// </summary>
    internal class SqlFormatterAlterTableClause : Base.Formatter
    {
        private const int DROP_SYMBOL_INDEX = 51;
        private const int ADD_SYMBOL_INDEX = 1594;
        private const int ADD_OPTION_SYMBOL_INDEX = 1734;
        private const int ADD_OPTION_LIST_SYMBOL_INDEX = 1735;

        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterAlterTableClause(FormattingOptions options, FormattingLogger logger)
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
            // Only ADD and DROP directly under this clause are moved to a new line; keywords in
            // nested clauses are left alone.
            var keywordsToSetOnNewLine = token.AsNonterminal.FindTokensNonRecursive(ADD_SYMBOL_INDEX, DROP_SYMBOL_INDEX);
            foreach (var keywordToken in keywordsToSetOnNewLine)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(keywordToken);
            }

            // The search does not descend into nested option lists, so each option is tagged once.
            var optionTokens = token.AsNonterminal.FindTokens(new[] { ADD_OPTION_SYMBOL_INDEX }, new[] { ADD_OPTION_LIST_SYMBOL_INDEX }, null);
            foreach (var optionToken in optionTokens)
            {
                var relative = optionToken.AsNonterminal.LeftmostTerminalNonComment;
                // Each option is aligned relative to its own first terminal, and the decrement
                // after it undoes that indent.
                SqlFormatterHelper.SetIndentTag(optionToken, new RelativeIndentTag(relative, 0, options, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(optionToken, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
