using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SchemaBinding
{
	/// <summary>
	/// Checker class used for checing the schema bound objects for errors.
	/// </summary>
	class SchemaBindingChecker : Checker
	{
		#region Base class overrides

		/// <summary>
		/// Performs checking of the specified token.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="context">The context of a current checker job.</param>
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

			// Function bodies take precedence over view bodies, and a token outside both is
			// skipped.
			Token function = token.FindParent(Sql.NONTERMINALS.FUNCTION_BODY_SQL_SELECT) ??
				token.FindParent(Sql.NONTERMINALS.VIEW_BODY);
			if (function == null)
			{
				// For species token, FindParent() function can return null.
				return;
			}

			foreach (Token query in function.AsNonterminal.FindTokens(Sql.NONTERMINALS.QUERY_EXPRESSION))
			{
				ProcessQuery(query, context);
			}
		}

		private static void ProcessQuery(Token token, CheckerContext context)
		{
			ProcessSelectSource(token, context);

			ProcessGroupByClauseOpt(token, context);
		}

		private static void ProcessSelectSource(Token token, CheckerContext context)
		{
			// Check for table.* or * syntax.
			foreach (Token selectSublist in token.AsNonterminal.FindTokens(Sql.NONTERMINALS.SELECT_SUBLIST, null,
				Sql.NONTERMINALS.VALUE_EXPRESSION))
			{
				// Check if select-sublist is table.* or * syntax.
				if (IsAllItemsSign(selectSublist))
				{
					// The error text is built from the object name of the sublist, such as "t" in
					// t.*.
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORSCHEMABOUNDOBJECTSSYNTAX,
						ObjectName.GetObjectName(selectSublist).Name, selectSublist));
				}
			}
		}

		private static bool IsAllItemsSign(Token token)
		{
			// Check if select-sublist is table.* or * syntax.
			Token valueExpression = token.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.VALUE_EXPRESSION);
			if (valueExpression == null)
			{
				return false;
			}

			Token qualifiedAsterisk = valueExpression.AsNonterminal.FindToken(Sql.NONTERMINALS.QUALIFIED_ASTERISK);
			if (qualifiedAsterisk == null)
			{
				return false;
			}

			Token nameToken = qualifiedAsterisk.AsNonterminal.FindTokenNonRecursive(2398);
			if (nameToken == null)
			{
				return false;
			}

			// Only an XCLSTAR inside the qualified name counts as the wildcard form.
			return (nameToken.AsNonterminal.FindTokenNonRecursive(Sql.TERMINALS.XCLSTAR) != null);
		}

		private static void ProcessGroupByClauseOpt(Token token, CheckerContext context)
		{
			foreach (Token groupByClauseOpt in token.AsNonterminal.FindTokens(Sql.NONTERMINALS.GROUP_BY_CLAUSE_OPT))
			{
				// A bare asterisk directly inside a GROUP BY clause is reported with the same
				// schema-binding error.
				Token star = groupByClauseOpt.AsNonterminal.FindTokenNonRecursive(Sql.TERMINALS.ASTERISK);
				if (star != null)
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORSCHEMABOUNDOBJECTSSYNTAX,
						ObjectName.GetObjectName(star).Name, star));
				}
			}
		}

		#endregion
	}
}
