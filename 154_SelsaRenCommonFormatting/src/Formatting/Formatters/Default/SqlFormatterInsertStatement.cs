/*
 * Breaks an INSERT statement across lines. The target after INTO starts a new line; then either
 * the VALUES part, or, when there is none, the TOP and OUTPUT keywords are each moved to their own
 * line.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Productions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterInsertStatement : Formatter
    {
        public SqlFormatterInsertStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var into = token.AsNonterminal.FindTokenNonRecursive((int) ComDataDictionaryTokens.EInto);
            if (into != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(into.NextNonComment());

            //Values
            var values = token.AsNonterminal.FindToken(new [] { (int) MS_TSql_100_SyntaxidTokens.EValues }, new[] { (int) ReturnIndentsConstraints.EToken.EKwDefault }, null);
            if (values != null)
            {
                // Only the leftmost non-comment terminal of the VALUES part is moved, and the
                // early return skips the TOP and OUTPUT handling below for this form.
                SqlFormatterHelper.ShiftTokenOnNewLine(values.AsNonterminal.LeftmostTerminalNonComment);
                return;
            }

            //With TOP
            values = token.AsNonterminal.FindToken((int) MS_TSql_100_SyntaxidTokens.ETop);
            if (values != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(values.AsTerminal);

            //With OUTPUT
            values = token.AsNonterminal.FindToken((int) ReturnIndentsConstraints.EToken.EOutput);
            if (values != null)
                SqlFormatterHelper.ShiftTokenOnNewLine(values.AsTerminal);
        }
    }
}
