/*
 * Places the token with symbol index 1061 on its own line when the nearest non-comment token
 * before it has index 1149. Format looks for the token among the nonterminal's children. It then
 * shifts the token down, aligns it with that preceding token and lowers the indent after it.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Schema
{
    class SqlFormatterComputedColumnDefinitionForFunction : Formatter
    {
        private static readonly int[] tokensNot =
        {
            1061
        };

        public SqlFormatterComputedColumnDefinitionForFunction(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            NonterminalToken nt = token as NonterminalToken;
            Token tt = nt?.FindTokenNonRecursive(tokensNot);
            Token previous = tt?.PreviousNonComment();
            // If the input is not a nonterminal, has no 1061 token, or has any other predecessor,
            // the tree is left untouched.
            if (previous == null || previous.Symbol.Index != 1149)
                return;

            SqlFormatterHelper.ShiftTokenOnNewLine(tt);
            SqlFormatterHelper.SetIndentTag(tt, new RelativeIndentTag(previous, 0, m_options, IndentApplyType.Before));
            SqlFormatterHelper.SetIndentTag(tt, new DecrementIndentTag(IndentApplyType.After));
        }
    }
}
