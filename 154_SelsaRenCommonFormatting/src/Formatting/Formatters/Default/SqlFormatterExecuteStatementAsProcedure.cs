/*
 * Formats an EXECUTE statement by putting one space after the first terminal of the caller part.
 * When the statement has a nested statement list, that list moves to a new line with an indent
 * that is released after the whole statement.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterExecuteStatementAsProcedure : Formatter
    {
        public SqlFormatterExecuteStatementAsProcedure(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The caller part is the first direct child whose symbol is in either the procedure
            // list or the implicit-parameters index list.
            var callerType = token.AsNonterminal.FindTokenNonRecursive(TokenListHelper.Union( TokenListHelper.ExecuteProcedureTokenIndexes, TokenListHelper.ExecuteProcedureImplicitParametersTokenIndexes));
            if (callerType != null)
            {
                // A nonterminal caller is reduced to its leftmost non-comment terminal, so the
                // spacing applies to the token that follows that terminal.
                TerminalToken callerTerminal = callerType.IsTerminal ? callerType.AsTerminal : callerType.AsNonterminal.LeftmostTerminalNonComment;
                callerTerminal?.NextTerminalNonComment?.PrecedingGarbage.Initialize(" ");
            }

            var statements = token.AsNonterminal.FindTokenNonRecursive(TokenListHelper.ExecuteProcedureStatementTokenIndexes);
            if (statements != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(statements);
                // The indent set before the statement list is balanced by the decrement after the
                // EXECUTE token, so later statements keep their own level.
                SqlFormatterHelper.SetIndentTag(statements, new KeywordIndentTag(0, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
