/*
 * Reports a RETURN statement token as an error when it has a direct child of index 1650 and
 * FindParent finds no ancestor among the listed productions, one of which is CREATE VIEW.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Builder;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReturnStatement
{
    /// <summary>
    /// RETURN statement used checker
    /// </summary>
    class ReturnStatementChecker : Checker
    {
        /// <summary>
        /// Check
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="context">Context</param>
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

            // Productions under which the RETURN is accepted. A non-null result from FindParent
            // for this list suppresses the error.
            int[] exceptedGrammars = {
                                        1974, 
                                        1704, 
                                        SqlProductions.CREATEVIEW, 
                                        1695, 
                                        2461
                                    };

            // Both parts must hold. A RETURN that lacks the direct child of index 1650 is never
            // reported, whatever its ancestors are.
            if (ParsedTreeHelper.FindParent(token, exceptedGrammars) == null && 
                    token.AsNonterminal.FindTokenNonRecursive(1650) != null)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORRETURNSTATEMENTUSED, token));
            }
        }
    }
}
