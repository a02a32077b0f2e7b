/*
 * Queues a metadata check for each nested query under a token, but only when a non-recursive
 * search of the token finds a child with symbol 1889, 236 or 844. Each child found non-recursively
 * with symbol 1650, 1653 or 2568 is turned into an ExistSelectCheck, which gets the highlighter's
 * base location and the default schema from SelectColumnChecker.FindDefaultSchema.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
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
			if (token.AsNonterminal.FindTokenNonRecursive(1889, 236, 844) != null)
			{
				// Computed once and shared by every check queued below; it is null when no
				// enclosing name is found.
				string defaultSchemaName = SelectColumnChecker.FindDefaultSchema(token);
				foreach (NonterminalToken item in token.AsNonterminal.FindTokensNonRecursive(1650, 1653, 2568))
				{
					NonterminalToken selectStatement = null;
					if (item.Symbol.Index == 2568)
					{
						selectStatement = item;
					}
					else
					{
						int[] exclude_tokens_symbol_indexes = new int[1] { 2568 };
						// Only the first match is used; when the list is empty, selectStatement
						// stays null and this item is skipped.
						List<Token> tokenList = ParsedTreeHelper.FindTokens(item, 2568, null, exclude_tokens_symbol_indexes);
						if (tokenList.Count > 0)
						{
							selectStatement = tokenList[0].AsNonterminal;
						}
					}
					if (selectStatement != null)
					{
						ExistSelectCheck check = new ExistSelectCheck(selectStatement, context.Highlighter.ChangesTracker.BaseLocation, defaultSchemaName);
						context.Highlighter.AddMetadataCheck(check);
					}
				}
			}
		}
	}
}
