/*
 * Hands the terminals of a DECLARE statement to the highlighter's changes tracker so that it can
 * process the declaration; tokens that are not nonterminals are ignored.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents load of DECLARE statement script
	/// </summary>
    internal class DeclareStatementLoader : Checker
    {
		/// <summary>
		/// Checks the specified token.
		/// </summary>
		protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            NonterminalToken nonterminal = token as NonterminalToken;
            if (nonterminal != null)
            {
                // The enumerator spans the first to the last non-comment terminal of the statement
                // and is disposed after use.
                using (TokenTerminalEnumerator enumerator = new TokenTerminalEnumerator(nonterminal.LeftmostTerminalNonComment, nonterminal.RightmostTerminalNonComment))
                {
                    // Advanced once so the tracker starts on the first terminal rather than before
                    // it.
                    enumerator.MoveNext();
                    context.Highlighter.ChangesTracker.ProcessDeclareStatement(enumerator);
                }
            }
        }
    }
}
