/*
 * Adds a SyntaxError with the subquery-in-scalar-expression message to the context's highlighter
 * when the token lies in a scalar expression context.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// Represents error checker that validates subquery placement in scalar expressions
    /// </summary>
    class SelectStatementPlacementChecker : Checker
    {
        protected override void Check(GrammarParser.Tokens.Token token, CheckerContext context)
        {
            #region Check input params

            // A null token or context throws ArgumentNullException before any tree lookup.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            #endregion

            // The first case needs the direct parent to be a select and some ancestor to be a
            // select_list; every later case needs only one ancestor of the named kind.
            if ((token.Parent.Symbol.Index == (int)Symbols.select &&
                token.FindParent((int)Symbols.select_list) != null) ||
                //scalar assignment
                token.FindParent((int)Symbols.assignment_operator) != null ||
                //CHECK
                token.FindParent((int)Symbols.search_condition) != null ||
                //scalar subquery is subquery that returns one value
                token.FindParent((int)Symbols.scalar_subquery) != null ||
                //CASE 
                token.FindParent((int)Symbols.simple_when_clause) != null ||
                token.FindParent((int)Symbols.searched_when_clause) != null)
            {
                // The conditions are joined by OR, so each call adds at most one error, however
                // many of them match.
                context.Highlighter.AddError(
                    new SyntaxError(Resource.ERRORSUBQUERIESINSCALAREXPRESSIONS,
                    token));
            }
        }
    }
}
