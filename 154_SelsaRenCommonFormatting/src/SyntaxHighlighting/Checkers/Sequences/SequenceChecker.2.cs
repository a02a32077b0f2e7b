/*
 * Reports a sequence name, the direct 2398 child, that includes a database part, using
 * ERRORDEFINITIONDBNAME with "CREATE/ALTER SEQUENCE" as the statement text.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Sequences
{
	internal class SequenceChecker : Checker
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

			Token child = token.AsNonterminal.FindTokenNonRecursive(2398);
			if (child == null)
			{
				return;
			}

			// A database part that is null or empty passes, so only a name with a non-empty
			// database part is flagged.
			if (!string.IsNullOrEmpty(ObjectName.GetObjectName(child).DatabaseName))
			{
				context.Highlighter.AddError(new SyntaxError(
					Resource.ERRORDEFINITIONDBNAME,
					"CREATE/ALTER SEQUENCE",
					child));
			}
		}
	}
}
