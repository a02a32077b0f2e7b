/*
 * Decides whether a non-empty 2431 child of the node is misplaced. The checks run in order, and
 * the first one that applies ends the method. A left operand under a 2569 parent gets the not-last
 * error. Under a ForXmlClause an error is added unless the 2489/2249 node is non-empty. A 1610
 * node under 2242, or an enclosing TableList, ends the check with no error. Finally, the method
 * climbs through 2568/2569 ancestors.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks if the ORDER BY clause is in the right position.
	/// Example:<c>SELECT * INTO copyauthors &#13;FROM authors&#13; ORDER BY au_lname;</c>
	/// </summary>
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

			Token orderByToken = token
				.AsNonterminal.FindTokenNonRecursive(2431);

			if (orderByToken == null || orderByToken.AsNonterminal.Empty)
				return;

			// This takes priority over every later rule, and its error is the only one reported.
			if (IsInSelectStatementUnionLeftPart(token))
			{
				context.Highlighter.AddError(new SyntaxError
						(Resource.ERRORORDERBYNOTLASTINUNION, orderByToken));
				return;
			}

			if (token.FindParent((int)SqlGrammar.Nonterminal.ForXmlClause) != null)
			{
				// The first 2489 or 2249 found is read. A non-empty one makes the ordering
				// acceptable here.
				if (!token.AsNonterminal.FindToken(2489, 2249).AsNonterminal.Empty) return;
				    
				context.Highlighter.AddError(new SyntaxError
						(Resource.ERRORORDERBYUSING, orderByToken));
				return;
			}

			var queryExpressionBody = token.AsNonterminal.FindTokenNonRecursive(2242) as NonterminalToken;
			if (queryExpressionBody != null && queryExpressionBody.FindTokenNonRecursive(1610) != null)
				return;

			//SQL Server doesn't give error for "SELECT * INTO #backupPublishers FROM publishers ORDER BY publish_name"
			//but gives error for "SELECT * INTO #backupPublishers ORDER BY publish_name FROM publishers"
			if (token.FindParent((int)SqlGrammar.Nonterminal.TableList) != null)
				return;

			// The climb stops at the first ancestor that is neither 2568 nor 2569.
			for (Token currToken = token; currToken != null; currToken = currToken.Parent)
			{
				if (currToken.Symbol.Index != 2568 && currToken.Symbol.Index != 2569)
					return;
				// A 2568 preceded by a symbol-16 token makes the first keyword of the 2431 clause
				// be reported as a syntax error, using that keyword's symbol name.
				if (currToken.Symbol.Index == 2568 && currToken.PreviousNonComment() != null && currToken.PreviousNonComment().Symbol.Index == 16)
				{
					Token from = orderByToken.AsNonterminal.LeftmostTerminalNonComment;
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORSYNTAXKEYWORD, from.Symbol.Name, from));
					return;
				}
			}
		}

		private static bool IsInSelectStatementUnionLeftPart(Token token)
		{
			// All three must hold: the parent is 2569, this node is the parent's first direct
			// 2568, and its leftmost terminal is not symbol 16.
			return token.Parent != null && token.Parent.Symbol.Index == 2569
						&& ((NonterminalToken)token.Parent).AsNonterminal.FindTokensNonRecursive(2568)[0].Equals(token)
						&& (token.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index != 16;
		}
	}
}
