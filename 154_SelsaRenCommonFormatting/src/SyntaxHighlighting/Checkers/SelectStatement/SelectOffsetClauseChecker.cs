/*
 * Reports an error when the token has a non-empty 2431 clause and a 2486 query child, the clause
 * contains a 2406 node, and the query's 2489 child is non-empty. The error is anchored at the
 * first non-comment terminal of the 2406 node.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectOffsetClauseChecker : Checker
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
			NonterminalToken nonterminalToken = token.AsNonterminal;
			Token orderByClause = nonterminalToken.FindTokenNonRecursive(2431);
			if (orderByClause != null && !orderByClause.AsNonterminal.Empty && nonterminalToken.FindTokenNonRecursive(2486) is NonterminalToken query)
			{
				// The as-cast yields null both when nothing is found and when the match is not a
				// nonterminal; either way, the check passes.
				NonterminalToken offsetClause = orderByClause.AsNonterminal.FindToken(new int[1] { 2406 }, new int[1] { 2430 }, new int[0]) as NonterminalToken;
				Token topClause = query.FindTokenNonRecursive(2489);
				if (offsetClause != null && !topClause.AsNonterminal.Empty)
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERROR_CANNOT_USE_TOP_AND_OFFSET, offsetClause.LeftmostTerminalNonComment));
				}
			}
		}
	}
}
