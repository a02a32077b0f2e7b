/*
 * Hands a matched node's terminals to the changes tracker the same way DeclareStatementLoader
 * does, for nonterminal tokens only.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class ReturnsDeclarationLoader : Checker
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
                // Unlike the declare loader, enumeration starts one terminal before the node's
                // leftmost terminal, and comment terminals at either end are not skipped.
                using (TokenTerminalEnumerator enumerator = new TokenTerminalEnumerator(t.LeftmostTerminal.PreviousTerminal, t.RightmostTerminal))
                {
                    enumerator.MoveNext();
                    context.Highlighter.ChangesTracker.ProcessDeclareStatement(enumerator);
                }
            }
        }

    }
}
