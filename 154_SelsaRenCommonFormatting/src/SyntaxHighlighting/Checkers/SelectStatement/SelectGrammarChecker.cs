/*
 * Validates the first 2486 query found under the token against three rules, anchoring most errors
 * at the query's 1341 child or at its leftmost terminal. First, a 2309 token in the select list
 * combined with an empty INTO clause is an error. Second, the select items are sorted into
 * assignments and other items: an assignment alongside a non-empty INTO is an error, and so is a
 * mix of both kinds. Third, each item that is neither an assignment nor an expression, with an
 * empty FROM clause, is reported, unless the statement holds a 2211, a final 829 or a 2387.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectGrammarChecker : Checker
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
			Token query = token.AsNonterminal.FindToken(2486);
			if (query != null)
			{
				Token selectList = query.AsNonterminal.FindTokenNonRecursive(2566);
				Token intoClause = query.AsNonterminal.FindTokenNonRecursive(2338);
				Token errorToken = query.AsNonterminal.FindTokenNonRecursive(1341);
				// When the 1341 child is missing, the query's leftmost terminal is used as the
				// anchor for the errors below.
				if (errorToken == null)
				{
					errorToken = query.AsNonterminal.LeftmostTerminalNonComment;
				}
				if (selectList.AsNonterminal.FindToken(2309) != null && IsEmptyInto(intoClause))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORIDENTITYINSELECT, errorToken));
				}
				int[] tokenIndexes = new int[1] { 2567 };
				List<Token> tokenList = selectList.AsNonterminal.FindTokens(tokenIndexes, new int[2] { 2566, 2565 }, tokenIndexes);
				bool hasAssignment = false;
				bool hasOtherItem = false;
				foreach (NonterminalToken selectItem in tokenList)
				{
					// An item counts as an assignment only if it has a 36 or 1757 child and
					// HasAssignVariable also holds. Every other item counts as other, including
					// one with only the operator.
					if (IsAssignmentOperation(selectItem) && HasAssignVariable(selectItem))
					{
						hasAssignment = true;
						// Only the first such item is reported. Clearing hasAssignment and
						// breaking means the mixed-items error below cannot follow. For example,
						// items [other, assignment] with INTO report only the INTO error.
						if (!IsEmptyInto(intoClause))
						{
							context.Highlighter.AddError(new SyntaxError(Resource.ERRORASSIGNVARIABLEWITHINTO, errorToken));
							hasAssignment = false;
							break;
						}
					}
					else
					{
						hasOtherItem = true;
					}
				}
				// Reported once per query, no matter how many items of each kind exist.
				if (hasAssignment && hasOtherItem)
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORSELECTLISTOPERATIONS, errorToken));
				}
				Token fromClause = query.AsNonterminal.FindTokenNonRecursive(2253);
				// This loop has no break, so three qualifying items in one query produce three
				// identical errors on the query.
				foreach (NonterminalToken selectItem in tokenList)
				{
					if (!IsAssignmentOperation(selectItem) && !HasAssignVariable(selectItem) && !IsAnExpression(selectItem) && IsEmptyFrom(fromClause) && token.AsNonterminal.FindToken(2211) == null)
					{
						Token identifierToken = token.AsNonterminal.FindToken(829);
						// A trailing 829 that is the last token, or any 2387 in the statement,
						// suppresses the error.
						if ((identifierToken == null || !identifierToken.AsTerminal.IsLastToken) && token.AsNonterminal.FindToken(2387) == null)
						{
							context.Highlighter.AddError(new SyntaxError(Resource.ERRORMUSTSPECIFYTABLE, query));
						}
					}
				}
			}
		}

		/// <summary>
		/// True only when the item has exactly two 1650 children and the first contains 1570 but
		/// none of the five listed symbols. The listed symbols are tested first, so a first
		/// expression holding both 1570 and one of them returns false.
		/// </summary>
		private static bool HasAssignVariable(NonterminalToken selectSource)
		{
			List<Token> tokenList = selectSource.FindTokensNonRecursive(1650);
			if (tokenList.Count == 2)
			{
				int[] tokenIndexes = new int[5] { 6, 33, 32, 1814, 2384 };
				NonterminalToken firstExpression = tokenList[0].AsNonterminal;
				if (firstExpression.FindToken(tokenIndexes) != null)
				{
					return false;
				}
				if (firstExpression.FindToken(1570) != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The tests run in order and the first match decides. 40 or 2476 returns true, as does a
		/// 1904 that contains 863 or 1069. One of the five listed symbols then returns false, 1570
		/// returns true, and anything else returns false.
		/// </summary>
		private bool IsAnExpression(NonterminalToken selectSource)
		{
			List<Token> tokenList = selectSource.FindTokensNonRecursive(1650);
			int[] tokenIndexes = new int[5] { 6, 33, 32, 1814, 2384 };
			NonterminalToken firstExpression = tokenList[0].AsNonterminal;
			if (firstExpression.FindToken(40) != null)
			{
				return true;
			}
			if (firstExpression.FindToken(2476) != null)
			{
				return true;
			}
			Token token2 = firstExpression.FindToken(1904);
			if (firstExpression.FindToken(1904) != null && (token2.AsNonterminal.FindToken(863) != null || token2.AsNonterminal.FindToken(1069) != null))
			{
				return true;
			}
			if (firstExpression.FindToken(tokenIndexes) != null)
			{
				return false;
			}
			if (firstExpression.FindToken(1570) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A non-recursive search, so an operator nested deeper in the item does not count.
		/// </summary>
		private static bool IsAssignmentOperation(NonterminalToken selectSource)
		{
			return selectSource.FindTokenNonRecursive(36, 1757) != null;
		}

		/// <summary>
		/// A missing clause is treated as empty.
		/// </summary>
		private static bool IsEmptyFrom(Token fromClause)
		{
			if (fromClause != null)
			{
				return fromClause.AsNonterminal.Empty;
			}
			return true;
		}

		/// <summary>
		/// A missing clause is treated as empty, so the callers need no separate null test.
		/// </summary>
		private static bool IsEmptyInto(Token intoClause)
		{
			if (intoClause == null || intoClause.AsNonterminal.Empty)
			{
				return true;
			}
			return false;
		}
	}
}
