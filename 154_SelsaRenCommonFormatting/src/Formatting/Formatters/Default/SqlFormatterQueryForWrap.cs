/*
 * Sets an indent anchored at the first non-comment terminal of the wrapped query, applied after
 * that terminal and released after the query, so following lines are placed relative to where the
 * query begins.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterQueryForWrap : Formatter
    {
        public SqlFormatterQueryForWrap(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            TerminalToken terminal = token.AsNonterminal.LeftmostTerminalNonComment;
            // No indent is set when there is no terminal or when the query begins with a comma.
            if (terminal != null && terminal.Symbol.Index != (int)CommaConstants.EToken.EComma)
            {
                SqlFormatterHelper.SetIndentTag(terminal, new RelativeIndentTag(terminal, 0, m_options, IndentApplyType.After));
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
