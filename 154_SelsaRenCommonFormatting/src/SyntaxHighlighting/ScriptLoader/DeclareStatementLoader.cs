/*
 * Hands a declaration statement's terminals, from its first to its last non-comment terminal, to
 * the changes tracker; tokens that are not nonterminals are ignored.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class DeclareStatementLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            NonterminalToken t = token as NonterminalToken;

            if (t != null)
            {
                using (TokenTerminalEnumerator enumerator = new TokenTerminalEnumerator(t.LeftmostTerminalNonComment, t.RightmostTerminalNonComment))
                {
                    // Advances once so the enumerator sits on the first terminal before
                    // ProcessDeclareStatement reads it.
                    enumerator.MoveNext();
                    context.Highlighter.ChangesTracker.ProcessDeclareStatement(enumerator);
                }
            }
        }

    }
}
