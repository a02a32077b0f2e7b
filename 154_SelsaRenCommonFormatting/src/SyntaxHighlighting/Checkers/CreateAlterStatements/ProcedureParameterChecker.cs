/*
 * Reports a procedure parameter whose data type contains symbol 420 unless it also has at least
 * two child nodes of symbols 2465 or 2434.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    class ProcedureParameterChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            foreach (NonterminalToken tokenParameter in token.AsNonterminal.FindTokens(2462))
            {
                NonterminalToken tokenDataType = tokenParameter.FindTokenNonRecursive(2616).AsNonterminal;
                // Example: a 420-typed parameter with one matching child counts 1 and is reported;
                // with two it passes. Checking stops at the first reported parameter.
                if (tokenDataType.FindTokenNonRecursive(420) != null &&
                    tokenParameter.FindTokensNonRecursive(2465, 2434).Count < 2)
                {
                    context.Highlighter.AddError(
                        new SyntaxError(Resource.ERRORCURSORPARAMETERPROCEDURE, tokenParameter));
                    return;
                }
            }
        }
    }
}
