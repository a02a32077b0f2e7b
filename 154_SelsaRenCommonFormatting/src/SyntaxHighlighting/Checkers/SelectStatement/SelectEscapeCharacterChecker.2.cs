/*
 * Follows the select node's 2486 child, then the non-empty 2730 clause under it, then the first
 * ESCAPE keyword found anywhere in that clause. It reports the next non-comment terminal when that
 * terminal's text is longer than three characters.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks if the escape character is longer than one character.<para></para>
	/// Example: <c>SELECT LastName FROM Employees WHERE LastName like '%s' ESCAPE 'aa'</c>
	/// </summary>
	internal class SelectEscapeCharacterChecker : Checker
	{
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

			Token selectOrOrderByStatement = token
				.AsNonterminal.FindTokenNonRecursive(2486);
			if (selectOrOrderByStatement == null)
			{
				return;
			}

			Token whereClause = selectOrOrderByStatement
				.AsNonterminal.FindTokenNonRecursive(2730);
			if (whereClause == null || whereClause.AsNonterminal.Empty)
			{
				return;
			}

			// This search is recursive, and only the first ESCAPE is examined.
			Token escape = whereClause.AsNonterminal.FindToken((int)SqlGrammar.Terminal.ESCAPE);
			if (escape == null)
			{
				return;
			}

			Token character = escape.AsTerminal.NextTerminalNonComment;
			if (character == null)
			{
				return;
			}

			// The whole token text is measured. 'a' is three characters and passes, while 'aa' is
			// four and is flagged.
			if (character.Text.Length > 3)
			{
				context.Highlighter.AddError(new SyntaxError
						(Resource.ERRORSELECTESCAPECHARS, character.Text, character));
			}
		}
	}
}
