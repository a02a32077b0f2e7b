/*
 * Lays out a WITH statement and its common table expressions. It walks each cte_body found under
 * the statement and uses the first one as the alignment anchor. Every later body starts a new line
 * at the same column as the first. Each body's AS moves to its own line, indented
 * GeneralIndentSpacesCount from the first body. The cte_body_list child is also aligned with the
 * first body.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting with statement TokenAST
    /// </summary>
    internal class SqlFormatterWithStatement : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterWithStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            token.AsNonterminal.FindTokenNonRecursive(new int[] { 1594 }); //WITH
            // Looked up once before the loop; it stays null when the statement has no direct
            // cte_body_list child.
            Token cteBodyToken = token.AsNonterminal.FindTokenNonRecursive(new int[] { 2740 }); //'cte_body_list'

            // Stays null until the first cte_body is seen, and every indent below is measured from
            // it.
            NonterminalToken firstCTE = null;

            // find all token 'cte_body'
            int i = 0;
            foreach (NonterminalToken cteBody in token.AsNonterminal.FindTokens(new int[] { 1887 }, new int[] { 1888 }))
            {
                // shift token to new line
                if (i == 0)
                {
                    firstCTE = cteBody;
                }
                else
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(cteBody);
                    // An offset of 0 puts each later body in the same column as the first, giving
                    // one column for all names.
                    SqlFormatterHelper.SetIndentTag(cteBody,
                                                    new RelativeIndentTag(firstCTE, 0,
                                                                          options,
                                                                          IndentApplyType.Before));
                }

                // Search 'AS'
                Token asToken = cteBody.FindTokenNonRecursive(new int[] { 156 });
                if (asToken != null)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(asToken);
                    // For example, with GeneralIndentSpacesCount set to 4, AS starts four columns
                    // to the right of the first body. The decrement placed after the body closes
                    // that indent.
                    SqlFormatterHelper.SetIndentTag(asToken,
                                                    new RelativeIndentTag(firstCTE,
                                                                          options.GeneralIndentSpacesCount,
                                                                          options,
                                                                          IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(cteBody, new DecrementIndentTag(IndentApplyType.After));
                }

                // shift token body to new line
                if (cteBodyToken != null)
                {
                    // This runs inside the loop, so the cte_body_list is moved and tagged only
                    // when at least one cte_body was found.
                    SqlFormatterHelper.ShiftFirstNonCommentTokenOnNewLine(cteBodyToken);
                    SqlFormatterHelper.SetIndentTag(cteBodyToken, new RelativeIndentTag(firstCTE, 0,
                                                                          options,
                                                                          IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(cteBodyToken, new DecrementIndentTag(IndentApplyType.After));
                }
                i++;
            }
        }
    }
}
