/*
 * Checks a non-empty 2431 clause against three mutually exclusive cases, tried in order, so at
 * most one error is reported per token. The first case is a token that is the left part of a 2569
 * parent. The second is a token under a 2674 ancestor whose 2489 or 2249 token is empty. The third
 * applies when the token lacks a 2242 child containing 1610 and has no 2595 ancestor: the code
 * walks up the chain of 2568 and 2569 ancestors and reports a keyword error at the first 2568
 * preceded by symbol 16.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	internal class SelectOrderByChecker : Checker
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
			Token orderByClause = token.AsNonterminal.FindTokenNonRecursive(2431);
			if (orderByClause != null && !orderByClause.AsNonterminal.Empty)
			{
				if (IsInSelectStatementUnionLeftPart(token))
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORORDERBYNOTLASTINUNION, orderByClause));
				}
				else if (token.FindParent(2674) != null)
				{
					// A single search takes the first 2489 or 2249 match, and the error is
					// reported only when that node is empty.
					if (token.AsNonterminal.FindToken(2489, 2249).AsNonterminal.Empty)
					{
						context.Highlighter.AddError(new SyntaxError(Resource.ERRORORDERBYUSING, orderByClause));
					}
				}
				else if ((token.AsNonterminal.FindTokenNonRecursive(2242) as NonterminalToken)?.FindTokenNonRecursive(1610) == null && token.FindParent(2595) == null)
				{
					// The walk starts at the token itself and stops at the first ancestor that is
					// neither 2568 nor 2569, so only an unbroken chain is examined. For example, a
					// 2568 token whose previous non-comment token is 16 is reported immediately.
					for (Token ancestor = token; ancestor != null; ancestor = ancestor.Parent)
					{
						if (ancestor.Symbol.Index != 2568 && ancestor.Symbol.Index != 2569)
						{
							break;
						}
						if (ancestor.Symbol.Index == 2568 && ancestor.PreviousNonComment() != null && ancestor.PreviousNonComment().Symbol.Index == 16)
						{
							Token firstTerminal = orderByClause.AsNonterminal.LeftmostTerminalNonComment;
							// The message names the symbol of the order-by clause's first
							// terminal.
							context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, firstTerminal.Symbol.Name, firstTerminal));
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// True only when the parent is 2569, the token is the parent's first 2568 child, and the
		/// token does not begin with a symbol 16 terminal.
		/// </summary>
		private static bool IsInSelectStatementUnionLeftPart(Token token)
		{
			if (token.Parent == null || ((Token)token.Parent).Symbol.Index != 2569 || !((Token)((Token)token.Parent).AsNonterminal.FindTokensNonRecursive(2568)[0]).Equals(token) || ((Token)token.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index == 16)
			{
				return false;
			}
			return true;
		}
	}
}
