/*
 * Queues a deferred metadata check for every query expression under a node that has a direct 1889,
 * 236 or 844 child. The schema of an enclosing DML statement is resolved once through
 * SelectColumnChecker.FindDefaultSchema. Then, for each direct 1650, 1653 or 2568 child, a 2568
 * node is picked: the child itself, or the first 2568 found beneath it. An ExistSelectCheck is
 * registered with the tracker's base location and that schema.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks if is exist select
	/// </summary>
	internal class ExistSelectChecker : Checker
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

			int[] query = { 1889, 236, 844 };
			// Nodes with none of these symbols as a direct child get no checks.
			if (token.AsNonterminal.FindTokenNonRecursive(query) == null)
				return;

			string foundSchema = SelectColumnChecker.FindDefaultSchema(token);

			query = new[] { 1650, 1653, 2568 };
			foreach (NonterminalToken childToken in token.AsNonterminal.FindTokensNonRecursive(query))
			{
				NonterminalToken nonJoinQueryExpression = null;
				if (childToken.Symbol.Index == 2568)
					nonJoinQueryExpression = childToken;
				else
				{
					List<int> except = new List<int>();
					except.Add(2568);
					List<Token> search = ParsedTreeHelper.FindTokens(childToken, 2568, null, except);
					// Only the first match is used. A child with no 2568 beneath it queues
					// nothing.
					if (search.Count > 0)
						nonJoinQueryExpression = search[0].AsNonterminal;
				}

				if (nonJoinQueryExpression != null)
				{
					context.Highlighter.AddMetadataCheck(new ExistSelectCheck(nonJoinQueryExpression, context.Highlighter.ChangesTracker.BaseLocation, foundSchema));
				}
			}
		}
	}
}
