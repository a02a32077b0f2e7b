/*
 * Feeds a RETURNS declaration to the same changes-tracker routine that DECLARE statements use, so
 * it is processed like a DECLARE.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents load of RETURNS statement script
	/// </summary>
	class ReturnsDeclarationLoader : Checker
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
				// The range starts one terminal before the node and uses the comment-including
				// ends, unlike DeclareStatementLoader.
				using (TokenTerminalEnumerator enumerator = new TokenTerminalEnumerator(nonterminal.LeftmostTerminal.PreviousTerminal, nonterminal.RightmostTerminal))
				{
					// Moves onto the first terminal before the tracker reads it.
					enumerator.MoveNext();
					context.Highlighter.ChangesTracker.ProcessDeclareStatement(enumerator);
				}
			}
		}
	}
}
