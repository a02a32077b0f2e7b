/*
 * Sets the whitespace before the next non-comment token after TOP to a single space; nothing
 * changes when TOP has no following token.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterTopKeyword : Formatter
    {
        public SqlFormatterTopKeyword(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            token.NextNonComment()?.PrecedingGarbage.Initialize(" ");
        }
    }
}
