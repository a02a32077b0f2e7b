/*
 * Reports TOP values that are not whole numbers. It checks each constant under the direct child of
 * index 1650 and adds one error per constant whose leftmost non-comment terminal is neither an
 * integer constant nor symbol 815. A direct child of index 1143 exempts the whole clause.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Symbols;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
    /// <summary>
    /// TOP Float number checker
    /// </summary>
    class TopFloatChecker : Checker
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

            NonterminalToken nonterminal = token.AsNonterminal;
            // When a child of index 1143 is present, nothing in this TOP clause is examined.
            if (nonterminal.FindTokenNonRecursive(1143) != null)
            {
                return;
            }

            // Only constants below this direct child are checked, so without it no error can be
            // raised.
            Token simpleTop = nonterminal.FindTokenNonRecursive(1650);
            if (simpleTop != null)
            {
                foreach (Token constant in simpleTop.AsNonterminal.FindTokens(1904))
                {
                    // Each constant is judged by its first non-comment terminal only. For example,
                    // a constant starting with an integer token passes, while any other kind adds
                    // one error positioned on that terminal.
                    Token terminal = constant.AsNonterminal.LeftmostTerminalNonComment;
                    if (terminal.Symbol.Index == SqlConstants.INTEGER_CONSTANT || terminal.Symbol.Index == 815)
                    {
                        continue;
                    }

                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORTOPFLOATNUMBER, terminal));
                }
            }
        }
    }
}
