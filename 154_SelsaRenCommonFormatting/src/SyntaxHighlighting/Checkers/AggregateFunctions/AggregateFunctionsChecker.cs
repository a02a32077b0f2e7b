/*
 * Reports aggregate function calls that appear inside certain enclosing parse nodes, found by
 * symbol index. Check asks four private probes in a fixed order, and each probe returns a
 * SyntaxError carrying its own resource message, or null. The first non-null result is not added
 * to the highlighter as a plain error. It is wrapped in an AggregateFunctionCheck together with
 * the change tracker's base location and the name read from the token's leftmost non-comment
 * terminal. So a token yields at most one check, and that name lookup needs the token to be a
 * nonterminal.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AggregateFunctions
{
    /// <summary>
    /// Checker which checks that aggregate functions are not used where they are not allowed
    /// </summary>
    /// <seealso cref="Checker" />
    internal class AggregateFunctionsChecker : Checker
    {
        /// <summary>
        /// Checks the specified token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="System.ArgumentNullException">token</exception>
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

            // The order of the ?? chain is the order of priority. A token inside both an
            // update/merge set and a check constraint gets only the ERRORAGGREGATEINUPDATESET
            // message, because later probes never run once one returns non-null.
            SyntaxError tokenSyntaxException =
                ProcessUpdateMergeSet(token)
                ?? ProcessOutputClause(token)
                ?? ProcessComputedColumnDefinitionForFunction(token)
                ?? ProcessConstraintCheck(token);
            if (tokenSyntaxException != null)
            {
                context.Highlighter.AddMetadataCheck(new AggregateFunctionCheck(
                    tokenSyntaxException,
                    context.Highlighter.ChangesTracker.BaseLocation,
                    ObjectName.GetObjectName(token.AsNonterminal.LeftmostTerminalNonComment).Name));
            }
        }

        private static SyntaxError ProcessComputedColumnDefinitionForFunction(Token token)
        {
            if (token.FindParent(1895) != null)
            {
                return new SyntaxError(Resource.ERRORAGGREGATEINCOMPUTEDCOLUMN, token);
            }
            return null;
        }

        private static SyntaxError ProcessConstraintCheck(Token token)
        {
            if (token.FindParent(1907) != null)
            {
                return new SyntaxError(Resource.ERRORAGGREGATEINCHECKCONSTRAINT, token);
            }
            return null;
        }

        private static SyntaxError ProcessOutputClause(Token token)
        {
            if (token.FindParent(2435) != null)
            {
                return new SyntaxError(Resource.ERRORAGGRGATEINOUTPUT, token);
            }
            return null;
        }

        private static SyntaxError ProcessUpdateMergeSet(Token token)
        {
            // The search can stop at a parent with either index, 2711 or 2486. Only a hit on 2711
            // produces an error. When the search stops at a 2486 node, this probe returns null and
            // the chain moves on to the next probe.
            Token setObject = ParsedTreeHelper.FindParent(token, 2711, 2486);
            if (setObject != null && setObject.Symbol.Index == 2711)
            {
                return new SyntaxError(Resource.ERRORAGGREGATEINUPDATESET, token);
            }
            return null;
        }
    }
}
