/*
 * Reports an error for a 418 or 1293 token found in the 2294 child of the token's 2486 child. The
 * error is raised only when that clause is non-empty and also has a 67 child.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectCubeRollupInGroupByAllChecker : Checker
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
			Token groupByClause = token.AsNonterminal.FindTokenNonRecursive(2486)?.AsNonterminal.FindTokenNonRecursive(2294);
			// A missing, empty or 67-less clause ends the check without any error.
			if (groupByClause == null || groupByClause.AsNonterminal.Empty || groupByClause.AsNonterminal.FindTokenNonRecursive(67) == null)
			{
				return;
			}
			// A single search covers both symbols, so at most one error is reported, at the first
			// match.
			Token cubeOrRollup = groupByClause.AsNonterminal.FindTokenNonRecursive(418, 1293);
			if (cubeOrRollup != null)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORCUBEROLLUPINGROUPBYALL, cubeOrRollup));
			}
		}
	}
}
