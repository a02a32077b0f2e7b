/*
 * Reports FOR BROWSE on a SELECT in three situations. It reports the cursor/UNION browse error
 * when the token has a direct child of index 2569. It reports the same error when the ancestor
 * reached by climbing past tokens containing index 16 has a direct child of index 1534, 866 or
 * 690. Otherwise it reports a locking-hint conflict when a token of index 823 exists below. Each
 * branch adds at most one error, always positioned on the FOR clause.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// UNION with FOR BROWSE syntax option checker
    /// </summary>
    class UnionForBrowseOptionChecker : Checker
    {
        /// <summary>
        /// Check
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="context">Checker context</param>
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

            // Nothing is checked unless the FOR clause (2242) directly contains symbol 253.
            Token forClause = token.AsNonterminal.FindTokenNonRecursive(2242);
            if (forClause != null)
            {
                Token browse = forClause.AsNonterminal.FindTokenNonRecursive(253);
                if (browse != null)
                {
                    // Returning here keeps the same clause from receiving a second error from the
                    // ancestor or locking checks below.
                    if (token.AsNonterminal.FindTokenNonRecursive(2569) != null)
                    {
                        context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSORDECLARATIONUNIONBROWSEMODE, forClause));
                        return;
                    }


                    // Climbs while the current ancestor contains a token of index 16 and still has
                    // a parent. The climb stops at the first ancestor without one, or at the root.
                    Token parent = token.Parent;
                    while (parent.Parent != null && parent.AsNonterminal.FindToken(16) != null)
                    {
                        parent = parent.Parent;
                    }

                    if (parent.AsNonterminal.FindTokenNonRecursive(1534, 866, 690) != null)
                    {
                        context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSORDECLARATIONUNIONBROWSEMODE, forClause));
                        return;
                    }

                    // Reached only when neither cursor case applied, so the locking-hint error
                    // never appears together with the cursor error.
                    if (token.AsNonterminal.FindToken(823) != null)
                    {
                        context.Highlighter.AddError(new SyntaxError(Resource.ERRORCONFLICTLOCKINGHINT, forClause));
                    }
                }
            }
        }
    }
}
