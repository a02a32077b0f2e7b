/*
 * Places the parts of an insert statement on their own lines. The token after the symbol 2327
 * child starts a new line. If a WITH-table part is found, its first non-comment terminal starts a
 * new line and the method stops there. Otherwise the symbol 861 terminal and the default values
 * terminal are each moved to a new line when present.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting insert statement token
    /// </summary>
    internal class SqlFormatterInsertStatement : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterInsertStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token choiceInsert = token.AsNonterminal.FindTokenNonRecursive(new int[] { 2327 });
            if (choiceInsert != null)
            {
                // The line break goes before the token that follows the 2327 child, not before the
                // child itself.
                SqlFormatterHelper.ShiftTokenOnNewLine(choiceInsert.NextNonComment());
            }

            //'WITH'
            Token withTable = token.AsNonterminal.FindToken(new int[] { 2332 }, new int[] { 2331 });
            if (withTable != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(withTable.AsNonterminal.LeftmostTerminalNonComment);
                // Returning here skips the 861 and default values checks whenever a WITH-table
                // part is found.
                return;
            }

            // The same variable is reused for each later search; each search result is checked for
            // null before use.
            withTable = token.AsNonterminal.FindToken(new int[] { 861 });
            if (withTable != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(withTable.AsTerminal);
            }

            //'default_values'
            withTable = token.AsNonterminal.FindToken(new int[] { 1569 });
            if (withTable != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(withTable.AsTerminal);
            }
        }
    }
}
