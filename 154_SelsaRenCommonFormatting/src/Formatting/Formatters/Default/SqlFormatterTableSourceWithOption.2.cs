/*
 * Formats a parenthesized option list on a table source. When both ( and ) are direct children,
 * continuation lines are indented just past the opening parenthesis until the closing one. The
 * text before ( becomes a single space, and the text between ( and the first inner token is
 * removed. If either parenthesis is missing, nothing changes.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of the alogrithm of formatting source_table_with_option token
    /// </summary>
    internal class SqlFormatterTableSourceWithOption : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterTableSourceWithOption(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token leftTerminal = token.AsNonterminal.FindTokenNonRecursive(new int[] { 16 /*(*/ });
            Token rightTerminal = token.AsNonterminal.FindTokenNonRecursive(new int[] { 17 /*)*/ });
            if ((leftTerminal != null) && (rightTerminal != null))
            {
                ParenthesisTypes parenthesisType;
                // Only the out value is used; it selects the parenthesis settings read on the next
                // line.
                ParenthesisHelper.IsFormatParenthesis(leftTerminal, options, out parenthesisType);

                // The indent is 2 when a space is kept inside parentheses, so continuation lines
                // start under the first inner token after "( ", and 1 after a bare "(".
                SqlFormatterHelper.SetIndentTag(leftTerminal,
                                                new RelativeIndentTag(leftTerminal, options.ParenthesisOptions.Get(parenthesisType).AddSpaceInsideParenthesis ? 2 : 1, options, IndentApplyType.After));
                // The decrement before ) closes the indent opened after (, so later text returns
                // to the outer level.
                SqlFormatterHelper.SetIndentTag(rightTerminal, new DecrementIndentTag(IndentApplyType.Before));

                leftTerminal.PrecedingGarbage.Initialize(" ");
                TerminalToken afterBracket = leftTerminal.AsTerminal.NextTerminal;
                if (afterBracket != null)
                {
                    // Clearing the preceding garbage of the first inner terminal removes any space
                    // or break right after (.
                    afterBracket.PrecedingGarbage.Clear();
                }

                rightTerminal.GarbageClear();
            }
        }
    }
}
