/*
 * Fixes spacing after the join operator of a joined table. The terminal following the operator's
 * rightmost terminal gets one space before it, except directly after a comma or closing
 * parenthesis. Every step null-propagates, so a token without the operator child is left
 * unchanged.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Productions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterJoinedTable : Formatter
    {
        public SqlFormatterJoinedTable(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            TerminalToken rightmostOperatorTerminalToken = token.AsNonterminal.FindTokenNonRecursive((int)ConcurrentJoinConstants.EToken.EOperatorConcurrentJoinStep1)?.AsNonterminal.RightmostTerminal;
            TerminalToken rightTerminal = rightmostOperatorTerminalToken?.NextTerminal;

            // Applies when the next terminal is exposed as a comment token but its IsComment flag
            // is false.
            if (rightTerminal?.AsComment != null && !rightTerminal.AsComment.IsComment)
                rightTerminal.PrecedingGarbage.Initialize(" ");

            rightTerminal = rightmostOperatorTerminalToken?.NextTerminalNonComment;
            // The check looks at the terminal directly before the next non-comment terminal, so a
            // comma or closing parenthesis there suppresses the space.
            if(rightTerminal != null && rightTerminal.PreviousTerminal.Symbol.Index != (int)CommaConstants.EToken.EComma && rightTerminal.PreviousTerminal.Symbol.Index != (int)CommaConstants.EToken.EParenthesisClose)
                rightTerminal.PrecedingGarbage.Initialize(" ");
        }
    }
}
