/*
 * Rejects a function whose name, parsed by ObjectName.GetObjectName from the direct 2398 child,
 * starts with "#". The comparison is ordinal, so only a literal "#" as the first character of the
 * Name part counts. The error is placed on the name token and its message gets no name argument.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check temporary object function. 
    /// </summary>
    internal class TemporaryFunctionChecker : Checker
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

            var functionName = token.AsNonterminal.FindTokenNonRecursive(2398);
            var objectName = ObjectName.GetObjectName(functionName);
            if (objectName.Name.StartsWith("#", StringComparison.Ordinal))
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORCREATETEMPFUNCTION, functionName));
            }
        }
    }
}
