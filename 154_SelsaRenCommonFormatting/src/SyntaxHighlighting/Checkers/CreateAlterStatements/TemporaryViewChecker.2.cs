/*
 * Rejects a view whose name, parsed by ObjectName.GetObjectName from the direct 2398 child, starts
 * with "#" by ordinal comparison. Unlike the function checker, the message receives the parsed
 * Name, so a Name of "#v" appears in the error text.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check temporary view tokens.
    /// </summary>
    internal class TemporaryViewChecker : Checker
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

            var viewName = token.AsNonterminal.FindTokenNonRecursive(2398);
            var objectName = ObjectName.GetObjectName(viewName);
            if (objectName.Name.StartsWith("#", StringComparison.Ordinal))
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORCREATETEMPVIEW, objectName.Name, viewName));
            }
        }
    }
}
