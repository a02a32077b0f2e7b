/*
 * Reports a procedure parameter whose 2616 child has a direct 420 child unless it also has at
 * least two direct children among symbols 2465 and 2434. Every 2462 token below the checked node
 * is tried in turn, and the loop stops after the first error, so one call raises at most one.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check procedure or create statements parameters.
    /// </summary>
    internal class ProcedureParameterChecker : Checker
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

            var procedureParameters = token.AsNonterminal.FindTokens(2462);

            // The foreach cast requires each found token to be a NonterminalToken; any other token
            // type would throw InvalidCastException.
            foreach (NonterminalToken procedureParameter in procedureParameters)
            {
                Token type = procedureParameter.FindTokenNonRecursive(2616)
                    .AsNonterminal.FindTokenNonRecursive(420);
                if (type != null)
                {
                    var op = procedureParameter.FindTokensNonRecursive(2465, 2434);
                    // Both symbols are counted together: one 2465 plus one 2434 gives 2 and
                    // passes, while either alone gives 1 and the whole parameter is reported.
                    if (op.Count < 2)
                    {
                        context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSORPARAMETERPROCEDURE, procedureParameter));
                        break;
                    }
                }
            }
        }
    }
}
