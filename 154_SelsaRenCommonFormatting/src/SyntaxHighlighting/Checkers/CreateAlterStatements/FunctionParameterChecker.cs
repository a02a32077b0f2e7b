/*
 * Rejects function parameters whose data type node contains symbol 420, naming the offending
 * parameter in the error.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    class FunctionParameterChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            // Parameters are found anywhere in the statement's subtree, in search order.
            foreach (NonterminalToken tokenParameter in token.AsNonterminal.FindTokens(2268))
            {
                NonterminalToken tokenDataType = tokenParameter.FindTokenNonRecursive(2616).AsNonterminal;
                Token tokenCursor = tokenDataType.FindTokenNonRecursive(420);
                if (tokenCursor != null)
                {
                    Token tokenNameParameter = tokenParameter.FindTokenNonRecursive(1570);
                    context.Highlighter.AddError(
                        new SyntaxError(Resource.ERRORCURSORPARAMETERFUNCTION, tokenNameParameter.Text, tokenNameParameter));
                    // Only the first offending parameter is reported; later ones are not examined.
                    return;
                }
            }
        }
    }
}
