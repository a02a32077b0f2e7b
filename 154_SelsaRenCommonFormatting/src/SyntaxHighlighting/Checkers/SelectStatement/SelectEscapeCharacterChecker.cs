/*
 * Reports the text that follows a 685 token inside the 2730 clause of the token's 2486 query when
 * that text is longer than three characters. For example, 'ab' has length 4 and is reported, while
 * 'a' has length 3 and passes.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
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
			Token tokenNonRecursive = token.AsNonterminal.FindTokenNonRecursive(2486)?.AsNonterminal.FindTokenNonRecursive(2730);
			// A missing clause falls through to true via ?? and is treated like an empty one, so
			// nothing is checked.
			if (!(tokenNonRecursive?.AsNonterminal.Empty ?? true))
			{
				// The next terminal skips comments, so a comment between the keyword and its
				// argument does not hide the argument.
				Token escapeToken = tokenNonRecursive.AsNonterminal.FindToken(685)?.AsTerminal.NextTerminalNonComment;
				if (escapeToken != null && escapeToken.Text.Length > 3)
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORSELECTESCAPECHARS, escapeToken.Text, escapeToken));
				}
			}
		}
	}
}
