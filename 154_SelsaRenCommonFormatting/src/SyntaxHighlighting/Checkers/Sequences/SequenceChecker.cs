/*
 * Reports an error when the token's 2398 name child carries a database part, as reported by
 * ObjectName.GetObjectName. The message is filled with "CREATE/ALTER SEQUENCE". A missing name
 * child, or a null or empty database part, passes without error.
 */
using System;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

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
			Token nameToken = token.AsNonterminal.FindTokenNonRecursive(2398);
			if (nameToken != null && !string.IsNullOrEmpty(ObjectName.GetObjectName(nameToken).DatabaseName))
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORDEFINITIONDBNAME, "CREATE/ALTER SEQUENCE", nameToken));
			}
		}
	}
}
