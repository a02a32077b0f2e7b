using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Builder;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SchemaBinding
{
    /// <summary>
    /// Check schema binding issues
    /// </summary>
    class SchemaBindingChecker : Checker
    {
        /// <summary>
        /// Check current token
        /// </summary>
        /// <param name="token">Current token</param>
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

            // Get parent token
            Token parentToken = token.FindParent(SqlProductions.CREATEVIEW) ?? token.FindParent(2005);
            if (parentToken == null)
            {
                return;
            }

            // Find all queries
            foreach (Token query in parentToken.AsNonterminal.FindTokens(2486))
            {
                ProcessQuery(query, context);
            }
        }

        /// <summary>
        /// Check is all items sign in select source
        /// </summary>
        /// <param name="token">Current token</param>
        /// <returns>TRUE if all is found</returns>
        private static bool IsAllItemsSign(Token token)
        {
            // Each step uses null propagation, so a missing link at any level gives false rather
            // than an exception.
            var asterisk = token.AsNonterminal.FindTokenNonRecursive(1650)?.AsNonterminal.FindToken(2207)?.AsNonterminal.FindTokenNonRecursive(2398)?.AsNonterminal.FindTokenNonRecursive(18);

            return asterisk != null;
        }

        /// <summary>
        /// Process group by clause
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="context">Checker context</param>
        private static void ProcessGroupByClauseOpt(Token token, CheckerContext context)
        {
            // Each grouping or aggregate spec holding symbol 67 directly is reported, named after
            // that token.
            foreach (Token groupingSetOrAggregateSpec in token.AsNonterminal.FindTokens(2294))
            {
                Token star = groupingSetOrAggregateSpec.AsNonterminal.FindTokenNonRecursive(67);
                if (star != null)
                {
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORSCHEMABOUNDOBJECTSSYNTAX, ObjectName.GetObjectName(star).Name, star));
                }
            }
        }

        /// <summary>
        /// Process select statement
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="context">Checker context</param>
        private static void ProcessQuery(Token token, CheckerContext context)
        {
            // Process queries
            ProcessSelectSource(token, context);
            ProcessGroupByClauseOpt(token, context);
        }

        /// <summary>
        /// Process select source
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="context">Checker context</param>
        private static void ProcessSelectSource(Token token, CheckerContext context)
        {
            // Find all select descriptions
            foreach (Token villain in token.AsNonterminal.FindTokens(new int[] { 2567 }, null, new int[] { 1650 }))
            {
                if (IsAllItemsSign(villain))
                {
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORSCHEMABOUNDOBJECTSSYNTAX, ObjectName.GetObjectName(villain).Name, villain));
                }
            }
        }
    }
}
