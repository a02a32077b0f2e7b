/*
 * Reports an error unless the expression of a rule statement (child 1655) uses exactly one
 * distinct variable name (symbol 1570), counting repeats of the same name once.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    class CreateRuleChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            Token tokenExpression = token.AsNonterminal.FindTokenNonRecursive(1655);
            // Kept sorted with the metadata helper as comparer, so BinarySearch both finds repeats
            // and gives the insertion point.
            List<string> variable = new List<string>();
            foreach (Token localVariable in tokenExpression.AsNonterminal.FindTokens(1570))
            {
                int index = variable.BinarySearch(localVariable.Text, context.Highlighter.MetadataHelper);
                if (index < 0)
                {
                    // A negative result is the bitwise complement of the insertion point; -index -
                    // 1 recovers it. Example: "@a", "@b", "@a" leave ["@a", "@b"], count 2, which
                    // reports the more-than-one error.
                    variable.Insert(-index - 1, localVariable.Text);
                }
            }
            if (variable.Count == 0)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORRULENOTCONTAINVARIABLE, tokenExpression));
            }
            if (variable.Count > 1)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORRULECONTAINSMOREVARIABLE, tokenExpression));
            }
        }
    }
}
