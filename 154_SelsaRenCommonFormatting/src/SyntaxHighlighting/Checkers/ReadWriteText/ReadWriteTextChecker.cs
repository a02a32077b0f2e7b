/*
 * Reports an error for a READ/WRITE TEXT statement whose second child is not a nonterminal of
 * symbol index 2398 with exactly three children: an identifier/variable, a symbol of index 21, and
 * another identifier/variable.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReadWriteText
{
    /// <summary>
    /// Checker for READ and WRITE TEXT statements
    /// </summary>
    class ReadWriteTextChecker : Checker
    {
        /// <summary>
        /// Check READ/WRITE TEXT statement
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

            // Find column name
            Token columnName = token.AsNonterminal.Tokens[1];

            // The conditions short-circuit from left to right, so the child count is checked
            // before children 0 to 2 are indexed. Any mismatch adds one error, positioned on that
            // second child.
            if (columnName.Symbol.Index != 2398 || columnName.AsNonterminal.Tokens.Length != 3 || columnName.AsNonterminal.Tokens[0].Symbol.Index != SqlProductions.IDENTIFIERVARIABLE || columnName.AsNonterminal.Tokens[1].Symbol.Index != 21 || columnName.AsNonterminal.Tokens[2].Symbol.Index != SqlProductions.IDENTIFIERVARIABLE)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORREADWRITETEXTFORMAT, columnName));
            }
        }
    }
}
