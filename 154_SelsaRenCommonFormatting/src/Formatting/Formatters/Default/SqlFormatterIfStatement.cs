/*
 * Puts the ELSE part of an IF statement on its own line; only a direct ELSE child is checked, and
 * without one the token is left unchanged.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Productions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterIfStatement : Formatter
    {
        public SqlFormatterIfStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var elseClause = token.AsNonterminal.FindTokenNonRecursive((int) MS_TSql_100_SyntaxidTokens.EElse);
            if (elseClause != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(elseClause);
        }
    }
}
