using System;

using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// Represents an object whose main functionality is syntax checking of SELECT INTO inside a UNION
    /// </summary>
    internal class SelectIntoInUnionChecker : Checker
    {
        private const int IntoSelectTail = 2010;
        private const int QueryExprUnionTerm = 2740;
        private const int QueryExpressionUnionTerm = 2741;
        private const int QueryExprUnion = 2568;
        private const int QueryExprUnionTail = 2569;
        private const int SelectItem = 2486;
        private const int IntoClause = 2338;

        /// <summary>
        /// Checks that SELECT INTO is not used inside a UNION
        /// </summary>
        /// <param name="token">Reference to the token in the parsed tree to check</param>
        /// <param name="context">Checker context</param>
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

            Token intoNonterminal = null;
            // True when the token sits directly under an INTO-select tail; otherwise the ancestor
            // chain is checked for a union term under an INTO-select, so one flag covers both the
            // cursor and the union case.
            bool isSecondInIntoSelect = (token.Parent != null && ((Token)token.Parent).Symbol.Index == IntoSelectTail);

            if (!isSecondInIntoSelect)
            {
                isSecondInIntoSelect = Helpers.ParsedTreeHelper.CheckParent(token, new[] { QueryExprUnionTerm, QueryExpressionUnionTerm, IntoSelectTail });
            }

            if (token.Symbol.Index == QueryExprUnion)
            {
                // Only a union node yields an INTO candidate, and only its direct tail child is
                // searched, so nested unions are reached when the checker visits them in turn.
                Token queryExprUnionTail = token.AsNonterminal.FindTokenNonRecursive(new[] { QueryExprUnionTail });
                if (queryExprUnionTail != null)
                {
                    // The last child of the tail is taken as the select whose items may carry an
                    // INTO clause; an empty tail would make this index negative.
                    var index = queryExprUnionTail.AsNonterminal.Tokens.Length;
                    intoNonterminal = queryExprUnionTail.AsNonterminal.Tokens[index - 1];
                }
            }

            // Any token that is not a union with a tail stops here without an error.
            if (intoNonterminal == null)
            {
                return;
            }

            foreach (Token selectTerm in intoNonterminal.AsNonterminal.FindTokens(new[] { SelectItem }))
            {
                Token intoClause = selectTerm.AsNonterminal.FindTokenNonRecursive(new[] { IntoClause });

                // An INTO clause node can exist yet be empty, so only a non-empty one is reported.
                if (intoClause != null && !intoClause.AsNonterminal.Empty)
                {
                    // The same INTO clause is reported as an INTO in a cursor when the union sits
                    // under an INTO-select, and as an INTO in a union otherwise.
                    if (isSecondInIntoSelect)
                    {
                        context.Highlighter.AddError(new SyntaxError(Properties.Resource.ERRORINTOINCURSOR, intoClause));
                    }
                    else
                    {
                        context.Highlighter.AddError(new SyntaxError(Properties.Resource.ERRORINTOINUNION, intoClause));
                    }
                }
            }
        }
    }

	/// <summary>
	/// Represents an object whose main functionality is syntax checking 
    /// that SELECT statements are not placed inside an aggregate or a window function
	/// </summary>
	internal class SelectStatementPlacementChecker : Checker
	{
		private const int SimpleExpr = 2207;
		private const int WindowedFunc = 1856;
		private const int OtherFunc = 2651;
		private const int GroupFunc = 1895;
		private const int BuiltinFunc = 1941;
		private const int JsonFunc = 2460;
		private const int PartitionList = 2333;

		/// <summary>
		/// Checks the placement of the SELECT statement
		/// </summary>
		/// <param name="token">Reference to the token in the parsed tree to check</param>
		/// <param name="context">Checker context</param>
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

			// A subquery used as a simple expression inside a window function,
			// or a subquery placed inside a function call
			if ((((Token)token.Parent).Symbol.Index == SimpleExpr && token.FindParent(WindowedFunc) != null) ||
				token.FindParent(OtherFunc) != null ||
				token.FindParent(GroupFunc) != null ||
				token.FindParent(BuiltinFunc) != null ||
				token.FindParent(JsonFunc) != null ||
                token.FindParent(PartitionList) != null)
			{
				context.Highlighter.AddError(new SyntaxError(Properties.Resource.ERRORSUBQUERIESINSCALAREXPRESSIONS, token));
			}
		}
	}
}
