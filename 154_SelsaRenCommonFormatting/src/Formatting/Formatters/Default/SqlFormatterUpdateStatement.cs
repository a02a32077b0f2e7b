/*
 * Breaks an UPDATE statement across lines: the token after a direct INTO child and a direct OUTPUT
 * clause each start a new line, and either step is skipped when its child is absent.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterUpdateStatement : Formatter
    {
        public SqlFormatterUpdateStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var intoToken = token.AsNonterminal.FindTokenNonRecursive((int)ComDataDictionaryTokens.EInto);
            if (intoToken != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(intoToken.NextNonComment());

            var outputClause = token.AsNonterminal.FindTokenNonRecursive((int)ReturnIndentsConstraints.EToken.EOutputClause);
            if (outputClause != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(outputClause);
        }
    }
}
