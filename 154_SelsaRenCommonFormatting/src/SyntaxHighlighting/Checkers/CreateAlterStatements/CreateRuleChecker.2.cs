/*
 * Requires a rule's direct 1655 part to contain exactly one distinct 1570 token, reporting an
 * error on that part when it has none or more than one. Names are gathered into a sorted list
 * without duplicates, compared through the metadata helper.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check create or alter rule statement.
    /// </summary>
    internal class CreateRuleChecker : Checker
    {
        /// <summary>
        /// Checks the token.
        /// </summary>
        /// <param name="token">Token to check</param>
        /// <param name="context">Current context</param>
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

            Token parametersToken = token.AsNonterminal.FindTokenNonRecursive(1655);
            var parameters = new List<string>();
            foreach (var parameter in parametersToken.AsNonterminal.FindTokens(1570))
            {
                // With the metadata helper as comparer the list stays sorted; a negative result is
                // the complement of the insertion point, so -2 means insert at index 1. A name
                // already present returns its index and is not added, so "@v" used twice counts
                // once.
                int index = parameters.BinarySearch(parameter.Text, context.Highlighter.MetadataHelper);
                if (index < 0)
                {
                    parameters.Insert(-index - 1, parameter.Text);
                }
            }
            if (parameters.Count == 0)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORRULENOTCONTAINVARIABLE, parametersToken));
            }
            if (parameters.Count > 1)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORRULECONTAINSMOREVARIABLE, parametersToken));
            }
        }
    }
}
