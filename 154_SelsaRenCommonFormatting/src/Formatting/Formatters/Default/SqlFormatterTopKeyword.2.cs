/*
 * Resets the garbage before the token that follows TOP, ignoring comments, to a single space, so
 * TOP and its operand are separated by one space; when no such token exists nothing changes.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterTopKeyword : Formatter
    {
        public SqlFormatterTopKeyword(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var nextTerminal = token.NextNonComment();

            nextTerminal?.PrecedingGarbage.Initialize(" ");
        }
    }
}
