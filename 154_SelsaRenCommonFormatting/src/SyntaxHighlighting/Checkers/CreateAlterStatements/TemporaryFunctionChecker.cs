/*
 * Reports an error when the name being created under node 2398 starts with "#".
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    class TemporaryFunctionChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            Token tokenObjectName = token.AsNonterminal.FindTokenNonRecursive(2398);
            ObjectName objectName = ObjectName.GetObjectName(tokenObjectName);
            // Ordinal comparison tests for the literal '#' character regardless of culture.
            if (objectName.Name.StartsWith("#", StringComparison.Ordinal))
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORCREATETEMPFUNCTION, tokenObjectName));
            }
        }
    }
}
