/*
 * Reports errors on a token with symbol-coded window-frame bounds by running three independent
 * checks in a fixed order, each adding its own errors to the highlighter. First, an ancestor-side
 * check looks for symbol 2430 under the token's parent. Second, when the token contains 1206,
 * every 863 below it is reported. Third, the first and second 2734 tokens under the 2735 node are
 * treated as the start and end bounds, and specific combinations of symbols inside them are
 * rejected. One token can collect several errors, because no check stops the others.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class RowsOrRangeClauseChecker : Checker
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
			NonterminalToken rowsOrRangeToken = token.AsNonterminal;
			CheckOrderByExistence(rowsOrRangeToken, context);
			CheckRangeClause(rowsOrRangeToken, context);
			CheckBounds(rowsOrRangeToken, context);
		}

		/// <summary>
		/// Each test looks for two symbols anywhere inside a bound. For example, a start bound
		/// holding 863 and 753 and an end bound holding 863 and 1161 trigger the first error. If
		/// the end bound also held 419 and 1297, the third error would be raised as well.
		/// </summary>
		private static void CheckBounded(NonterminalToken precedingBound, NonterminalToken followingBound, Token windowFrameExtent, CheckerContext context)
		{
			bool startIsFollowing = HasChilds(precedingBound, 863, 753);
			bool endIsPreceding = HasChilds(followingBound, 863, 1161);
			if (startIsFollowing && endIsPreceding)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERROR_BETWEEN_FOLLOWING_AND_PRECEDING_IS_NOT_VALID, windowFrameExtent));
			}
			// A missing end bound is treated like a current-row end. A frame with only a start
			// bound containing 863 and 753 is therefore still reported.
			if (startIsFollowing && (followingBound == null || IsCurrentRow(followingBound)))
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERROR_BETWEEN_FOLLOWING_AND_CURRENT_ROW_IS_NOT_VALID, windowFrameExtent));
			}
			if (IsCurrentRow(precedingBound) && endIsPreceding)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERROR_BETWEEN_CURRENT_ROW_AND_PRECEDING_IS_NOT_VALID, windowFrameExtent));
			}
		}

		private static void CheckBounds(NonterminalToken rowsOrRangeToken, CheckerContext context)
		{
			NonterminalToken windowFrameExtent = ParsedTreeHelper.FindToken(rowsOrRangeToken, 2735, false).AsNonterminal;
			List<Token> tokenList = ParsedTreeHelper.FindTokens(windowFrameExtent, 2734, false);
			// A null bound is tolerated downstream, because HasChild returns false for null. As a
			// result, every HasChilds test on a missing bound is false.
			NonterminalToken precedingBound = ((tokenList.Count > 0) ? tokenList[0].AsNonterminal : null);
			NonterminalToken followingBound = ((tokenList.Count > 1) ? tokenList[1].AsNonterminal : null);
			CheckUnbounded(precedingBound, followingBound, context);
			CheckBounded(precedingBound, followingBound, windowFrameExtent, context);
		}

		private static void CheckOrderByExistence(Token rowsOrRangeToken, CheckerContext context)
		{
			// The search runs recursively under the parent. A null parent makes HasChild return
			// false, so the error is reported in that case too.
			if (!HasChild(rowsOrRangeToken.Parent, 2430))
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERROR_WINDOWS_FRAME_WITH_ROWS_OR_RANGE_MUST_HAVE_ORDER_BY_CLAUSE, rowsOrRangeToken));
			}
		}

		private static void CheckRangeClause(NonterminalToken rowsOrRangeToken, CheckerContext context)
		{
			if (!HasChild(rowsOrRangeToken, 1206))
			{
				return;
			}
			// Each 863 found is reported against its parent node, so two such tokens produce two
			// separate errors.
			List<Token> tokenList = ParsedTreeHelper.FindTokens(rowsOrRangeToken, 863, true);
			foreach (Token item in tokenList)
			{
				SyntaxError error = new SyntaxError(Resource.ERROR_RANGE_IS_ONLY_SUPPORTED_WITH_UNBOUNDED_AND_CURRENT_ROW, item.Parent);
				context.Highlighter.AddError(error);
			}
		}

		private static void CheckUnbounded(NonterminalToken precedingBound, NonterminalToken followingBound, CheckerContext context)
		{
			// Each bound is tested independently, so both errors can be reported for the same
			// frame.
			if (HasChilds(precedingBound, 1530, 753))
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERROR_UNBOUNDED_FOLLOWING_CAN_ONLY_BE_SPECIFIED_AS_END_POINT, precedingBound));
			}
			if (HasChilds(followingBound, 1530, 1161))
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERROR_UNBOUNDED_PRECEDING_CAN_ONLY_BE_SPECIFIED_AS_START_POINT, followingBound));
			}
		}

		private static bool HasChild(NonterminalToken token, int tokenId, bool recursive)
		{
			if (token != null)
			{
				return ParsedTreeHelper.FindToken(token, tokenId, recursive) != null;
			}
			return false;
		}

		private static bool HasChild(NonterminalToken token, int tokenId)
		{
			return HasChild(token, tokenId, recursive: true);
		}

		private static bool HasChilds(NonterminalToken token, params int[] tokenIds)
		{
			return HasChilds(token, recursive: true, tokenIds);
		}

		/// <summary>
		/// Every id is searched for separately in the whole subtree. The symbols therefore need not
		/// be adjacent or in any order, and a null token fails at the first id.
		/// </summary>
		private static bool HasChilds(NonterminalToken token, bool recursive, params int[] tokenIds)
		{
			foreach (int tokenId in tokenIds)
			{
				if (!HasChild(token, tokenId, recursive))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A bound counts as current row only when both 419 and 1297 occur somewhere inside it.
		/// </summary>
		private static bool IsCurrentRow(NonterminalToken boundToken)
		{
			return HasChilds(boundToken, 419, 1297);
		}
	}
}
