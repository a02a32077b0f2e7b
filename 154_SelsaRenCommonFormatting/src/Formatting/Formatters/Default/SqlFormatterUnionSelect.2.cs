/*
 * Breaks a set operation between two queries onto separate lines. It finds the first direct MINUS,
 * intersect_ or union_ child and moves it to a new line. It skips any ALL that follows, so the
 * next query also starts on a new line. The operator is aligned with the first terminal of the
 * whole node, and that indent is closed after the node. Without such a child nothing changes.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of the algorithm of formatting union_select token
    /// </summary>
    internal class SqlFormatterUnionSelect : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterUnionSelect(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only direct children are searched, so operators inside nested queries are left to
            // their own nodes.
            Token tokenUnionOption = token.AsNonterminal.FindTokenNonRecursive(new[]
                                                                                   {
                                                                                       (int)GrammarParser.SqlGrammarSymbols
                                                                                           .SqlGrammarSymbols.MINUS,
                                                                                       (int)
                                                                                       GrammarParser.SqlGrammarSymbols
                                                                                           .SqlGrammarSymbols.intersect_,
                                                                                       (int)
                                                                                       GrammarParser.SqlGrammarSymbols
                                                                                           .SqlGrammarSymbols.union_
                                                                                   });
            if (tokenUnionOption != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(tokenUnionOption);
                TerminalToken tokenAfter = tokenUnionOption.AsTerminal.NextTerminalNonComment;

                // Several ALL tokens in a row are skipped. For UNION ALL SELECT, UNION ALL stays
                // together and SELECT starts the next line.
                while ((tokenAfter != null) && (tokenAfter.Symbol.Index ==
                                               (int)GrammarParser.SqlGrammarSymbols.SqlGrammarSymbols.ALL))
                {
                    tokenAfter = tokenAfter.NextTerminalNonComment;
                }

                // A null here means nothing follows the operator, so no second break is added.
                if (tokenAfter != null)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(tokenAfter);
                }


                // Decrement
                SqlFormatterHelper.SetIndentTag(
                    tokenUnionOption,
                    new RelativeIndentTag(
                        token.AsNonterminal.LeftmostTerminalNonComment,
                        0,
                        options,
                        IndentApplyType.Before));

                // The decrement after the node closes the relative indent, so code after the set
                // operation returns to the outer indent.
                SqlFormatterHelper.SetIndentTag(
                    token,
                    new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
