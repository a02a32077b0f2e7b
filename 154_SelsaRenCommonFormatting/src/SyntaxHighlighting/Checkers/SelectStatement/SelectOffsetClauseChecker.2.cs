/*
 * Reports a 2406 node used together with a non-empty offset clause in the same statement. The node
 * must have a non-empty 2431 child and a 2486 child. The 2406 node is searched inside the 2431
 * node, and the 2489 offset clause is read from the 2486 node. The error points at the leftmost
 * non-comment terminal of the 2406 node.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks if select statement with select offset clause has top option.
	/// </summary>
	/// <example>
	/// <code>SELECT TOP 10 Last_name FROM employees ORDER BY first_name OFFSET 15 ROWS;</code>
	/// </example>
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

			NonterminalToken selectOrOrderByClause = token.AsNonterminal;

			Token orderByClause = selectOrOrderByClause
				.FindTokenNonRecursive(2431);
			// An absent or empty 2431 clause ends the check before the select child is looked up.
			if (orderByClause == null ||
			    orderByClause.AsNonterminal.Empty)
			{
				return;
			}

			var selectStatement = selectOrOrderByClause.FindTokenNonRecursive(2486) as NonterminalToken;
			if (selectStatement == null)
			{
				return;
			}

			var topClause = orderByClause.AsNonterminal
				.FindToken(new[] { 2406 },
					new[] { 2430 }, new int[0]) as NonterminalToken;

			Token offsetClause = selectStatement
				.FindTokenNonRecursive(2489);

			// No 2406 node, or an empty offset clause, means there is nothing to report.
			if (topClause == null ||
				offsetClause.AsNonterminal.Empty)
			{
				return;
			}

			context.Highlighter.AddError(new SyntaxError(Resource.ERROR_CANNOT_USE_TOP_AND_OFFSET, topClause.LeftmostTerminalNonComment));
		}
	}
}
