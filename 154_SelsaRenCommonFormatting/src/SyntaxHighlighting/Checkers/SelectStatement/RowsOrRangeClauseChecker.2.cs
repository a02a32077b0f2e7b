/*
 * Validates a window frame clause and adds each problem as a SyntaxError. Check runs three
 * independent passes, so one frame can produce several errors. The first pass needs symbol 2430
 * somewhere under the parent. The second forbids 863 tokens when the frame contains 1206. The
 * third tests the first and second WindowFrameBound under WindowFrameExtent for invalid mixes of
 * UNBOUNDED, FOLLOWING, PRECEDING, CURRENT ROW and 863. The HasChild helpers treat a null token as
 * having no children, so a missing bound never matches.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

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

			var rowsOrRange = token.AsNonterminal;

			// None of these returns early, so errors from every pass accumulate.
			CheckOrderByExistence(rowsOrRange, context);
			CheckRangeClause(rowsOrRange, context);
			CheckBounds(rowsOrRange, context);
		}

		private static void CheckOrderByExistence(Token rowsOrRangeToken, CheckerContext context)
		{
			// The search runs recursively from the parent, not from the frame node.
			if (HasChild(rowsOrRangeToken.Parent, 2430))
			{
				return;
			}

			context.Highlighter.AddError(new SyntaxError(
				Properties.Resource.ERROR_WINDOWS_FRAME_WITH_ROWS_OR_RANGE_MUST_HAVE_ORDER_BY_CLAUSE,
				rowsOrRangeToken));
		}

		private static void CheckRangeClause(NonterminalToken rowsOrRangeToken, CheckerContext context)
		{
			if (!HasChild(rowsOrRangeToken, 1206))
			{
				return;
			}

			// Each 863 match gets its own error, placed on its parent. Two matches under a 1206
			// frame produce two errors.
			var numericLiterals = ParsedTreeHelper.FindTokens(rowsOrRangeToken, 863, true);
			foreach (var numericLiteral in numericLiterals)
			{
				context.Highlighter.AddError(new SyntaxError(
					Properties.Resource.ERROR_RANGE_IS_ONLY_SUPPORTED_WITH_UNBOUNDED_AND_CURRENT_ROW,
					(Token)numericLiteral.Parent));
			}
		}

		private static void CheckBounds(NonterminalToken rowsOrRangeToken, CheckerContext context)
		{
			// Bounds are taken in the order FindTokens returns them. The first is treated as the
			// start and the second as the end.
			var windowFrameExtent = ParsedTreeHelper.FindToken(rowsOrRangeToken, (int)SqlGrammar.Nonterminal.WindowFrameExtent, false).AsNonterminal;
			var boundsTokens = ParsedTreeHelper.FindTokens(windowFrameExtent, (int)SqlGrammar.Nonterminal.WindowFrameBound, false);
			var precendingBound = boundsTokens.Count > 0 ? boundsTokens[0].AsNonterminal : null;
			// With a single bound, followingBound stays null, and every HasChilds test on it is
			// false.
			var followingBound = boundsTokens.Count > 1 ? boundsTokens[1].AsNonterminal : null;

			CheckUnbounded(precendingBound, followingBound, context);
			CheckBounded(precendingBound, followingBound, windowFrameExtent, context);
		}

		private static void CheckUnbounded(NonterminalToken precedingBound, NonterminalToken followingBound, CheckerContext context)
		{
			// A start bound holding both UNBOUNDED and FOLLOWING is reported on that bound. An end
			// bound holding UNBOUNDED and PRECEDING is reported in the same way below.
			if (HasChilds(precedingBound, (int)SqlGrammar.Terminal.UNBOUNDED, (int)SqlGrammar.Terminal.FOLLOWING))
			{
				context.Highlighter.AddError(new SyntaxError(
					Properties.Resource.ERROR_UNBOUNDED_FOLLOWING_CAN_ONLY_BE_SPECIFIED_AS_END_POINT,
					precedingBound));
			}

			if (HasChilds(followingBound, (int)SqlGrammar.Terminal.UNBOUNDED, (int)SqlGrammar.Terminal.PRECEDING))
			{
				context.Highlighter.AddError(new SyntaxError(
					Properties.Resource.ERROR_UNBOUNDED_PRECEDING_CAN_ONLY_BE_SPECIFIED_AS_START_POINT,
					followingBound));
			}
		}

		private static void CheckBounded(NonterminalToken precedingBound, NonterminalToken followingBound, Token windowFrameExtent, CheckerContext context)
		{
			// If the start has 863 with FOLLOWING and the end has 863 with PRECEDING, the error is
			// placed on the whole extent.
			if (HasChilds(precedingBound, 863, (int)SqlGrammar.Terminal.FOLLOWING) &&
				HasChilds(followingBound, 863, (int)SqlGrammar.Terminal.PRECEDING))
			{
				context.Highlighter.AddError(new SyntaxError(
					Properties.Resource.ERROR_BETWEEN_FOLLOWING_AND_PRECEDING_IS_NOT_VALID,
					windowFrameExtent));
			}

			// This runs even when the previous error fired. A start of 863 FOLLOWING with no end
			// bound, or with a CURRENT ROW end, gets this error.
			if (HasChilds(precedingBound, 863, (int)SqlGrammar.Terminal.FOLLOWING))
			{
				if (followingBound == null || IsCurrentRow(followingBound))
				{
					context.Highlighter.AddError(new SyntaxError(
						Properties.Resource.ERROR_BETWEEN_FOLLOWING_AND_CURRENT_ROW_IS_NOT_VALID,
						windowFrameExtent));
				}
			}

			if (IsCurrentRow(precedingBound) && HasChilds(followingBound, 863, (int)SqlGrammar.Terminal.PRECEDING))
			{
				context.Highlighter.AddError(new SyntaxError(
					Properties.Resource.ERROR_BETWEEN_CURRENT_ROW_AND_PRECEDING_IS_NOT_VALID,
					windowFrameExtent));
			}
		}

		/// <summary>
		/// True only when both CURRENT and ROW occur somewhere below the bound. A null bound gives
		/// false.
		/// </summary>
		private static bool IsCurrentRow(NonterminalToken boundToken)
		{
			return HasChilds(boundToken, (int)SqlGrammar.Terminal.CURRENT, (int)SqlGrammar.Terminal.ROW);
		}

		private static bool HasChild(NonterminalToken token, int tokenId, bool recursive)
		{
			return token != null && ParsedTreeHelper.FindToken(token, tokenId, recursive) != null;
		}

		private static bool HasChild(NonterminalToken token, int tokenId)
		{
			return HasChild(token, tokenId, true);
		}

		private static bool HasChilds(NonterminalToken token, params int[] tokenIds)
		{
			return HasChilds(token, true, tokenIds);
		}

		/// <summary>
		/// Every id must be found. An empty tokenIds list returns true without touching the token.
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
	}
}
