/*
 * For a 2568 token, takes the last child of its 2569 child and reports every non-empty 2338 clause
 * found in the 2486 queries below it. The message depends on context: a token whose direct parent
 * is 2010, or for which CheckParent succeeds with 2740, 2741 and 2010, gets the cursor message.
 * Any other token gets the union message.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectIntoInUnionChecker : Checker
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
			Token token2 = null;
			// The cheap direct-parent test runs first, and CheckParent is consulted only when it
			// fails.
			bool flag = token.Parent != null && ((Token)token.Parent).Symbol.Index == 2010;
			if (!flag)
			{
				int[] searching_parent_token_indexes = new int[3] { 2740, 2741, 2010 };
				flag = ParsedTreeHelper.CheckParent(token, searching_parent_token_indexes);
			}
			if (token.Symbol.Index == 2568)
			{
				Token token3 = token.AsNonterminal.FindTokenNonRecursive(2569);
				if (token3 != null)
				{
					int num = token3.AsNonterminal.Tokens.Length;
					// Only the last child is examined, so queries in earlier children of the 2569
					// node are not scanned by this call.
					token2 = token3.AsNonterminal.Tokens[num - 1];
				}
			}
			// Tokens that are not 2568, or that have no 2569 child, return here with no error,
			// even though flag was already computed.
			if (token2 == null)
			{
				return;
			}
			foreach (Token item in token2.AsNonterminal.FindTokens(new int[1] { 2486 }))
			{
				Token token4 = item.AsNonterminal.FindTokenNonRecursive(2338);
				if (token4 != null && !token4.AsNonterminal.Empty)
				{
					if (flag)
					{
						context.Highlighter.AddError(new SyntaxError(Resource.ERRORINTOINCURSOR, token4));
					}
					else
					{
						context.Highlighter.AddError(new SyntaxError(Resource.ERRORINTOINUNION, token4));
					}
				}
			}
		}
	}
}
