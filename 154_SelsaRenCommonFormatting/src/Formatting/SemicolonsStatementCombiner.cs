/*
 * Merges statements made of a lone semicolon into the statement before them, so each statement is
 * reported together with its terminators. previousStatement holds the last real statement, and
 * currentStatement gathers the semicolons that follow it. A new real statement, a parse error or
 * Finish reports both as one merged statement first. For example, SELECT 1 followed by two
 * semicolon-only statements is reported once, holding all three.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting
{
    internal class SemicolonsStatementCombiner : StatementCombiner
    {
        private NonterminalToken currentStatement;
        private NonterminalToken previousStatement;

        public SemicolonsStatementCombiner(Parser parser)
            : base(parser)
        {
        }

        public override void Finish()
        {
            ProcessCurrentStatement();
            base.Finish();
        }

        protected override void OnStatementActionHandler(ParserState action, Location location,
            NonterminalToken statementRoot, string errorStatement)
        {
            if (statementRoot != null)
                AppendToCurrentStatement(statementRoot);
            else
            {
                ProcessCurrentStatement();
                // The error is reported after the flush, so reported statements keep the input's
                // order.
                DoProcessStatement(null, errorStatement);
            }
        }

        private void AppendToCurrentStatement(NonterminalToken statement)
        {
            // A semicolon that arrives before any real statement stays in currentStatement. It is
            // later reported on its own, because CombineStatements returns the second argument
            // when the first is null.
            if (IsStatementTerminator(statement))
                currentStatement = CombineStatements(currentStatement, statement);
            else
            {
                ProcessCurrentStatement();
                previousStatement = statement;
            }
        }

        private static NonterminalToken CombineStatements(NonterminalToken first, NonterminalToken second)
        {
            if (first == null)
                return second;

            TerminalToken oldTerminator = first.RightmostTerminal;

            // Construct a new array of tokens combining the tokens of both arguments.
            SimpleArray<Token> combined = new SimpleArray<Token>(first.Tokens.Length + second.Tokens.Length);
            combined.Add(first.Tokens);
            combined.Add(second.Tokens);

            // first is changed in place and returned, so the caller keeps the same root object.
            ParsedTreeHelper.ReplaceTokens(first, combined);
            TerminalToken newTerminator = first.RightmostTerminal;

            // The old terminal's trailing garbage is reset only if it was the last token and the
            // appended tokens now follow it.
            if (oldTerminator != null && oldTerminator.IsLastToken && oldTerminator != newTerminator)
                oldTerminator.ResetFollowingGarbage();

            return first;
        }

        private static bool IsStatementTerminator(NonterminalToken token)
        {
            // The safest method to determine if the last token is a terminator is to find the rightmost token, excluding comments.
            // Some statements may end with comments, and comments can contain a semicolon char.
            TerminalToken leftmostToken = token.LeftmostTerminalNonComment;
            TerminalToken rightmostToken = token.RightmostTerminalNonComment;
            return leftmostToken == rightmostToken && leftmostToken.Symbol.Index == (int)SqlSymbols.Terminals.SEMICOLON;
        }

        private void ProcessCurrentStatement()
        {
            if (currentStatement != null)
            {
                previousStatement = CombineStatements(previousStatement, currentStatement);
                currentStatement = null;
            }
            ProcessPreviousStatement();
        }

        private void ProcessPreviousStatement()
        {
            if (previousStatement != null)
            {
                DoProcessStatement(previousStatement, null);
                previousStatement = null;
            }
        }
    }
}
