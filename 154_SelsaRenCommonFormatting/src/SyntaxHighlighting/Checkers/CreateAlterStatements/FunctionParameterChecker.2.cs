/*
 * Reports a function parameter whose 2616 child has a direct 420 child, naming the parameter by
 * the text of its direct 1570 child. All 2268 tokens under the checked node are scanned, but the
 * loop stops at the first reported parameter, so at most one such error is raised per call.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check function or create statement's parameters
    /// </summary>
    internal class FunctionParameterChecker : Checker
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

            var functionParameters = token.AsNonterminal.FindTokens(2268);
            
            foreach (var functionParameter in functionParameters)
            {
                // The 420 test looks only one level below the 2616 child; a parameter without a
                // 420 there is accepted.
                Token type = functionParameter.AsNonterminal.FindTokenNonRecursive(2616)
                    .AsNonterminal.FindTokenNonRecursive(420);
                if (type != null)
                {
                    Token paramName = functionParameter.AsNonterminal.FindTokenNonRecursive(1570);
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSORPARAMETERFUNCTION, paramName.Text, paramName));
                    break;
                }
            }
        }
    }
}
