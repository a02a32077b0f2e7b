/*
 * Lays out a CASE expression so that its inner lines indent from the CASE token and the indent
 * ends after its last token. When the expression follows a comma in a column list and commas are
 * indented, CASE is moved onto its own line instead. It is then re-aligned to the token before
 * that comma.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Enums;
using System;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Formatter for CASE statement body.
    /// </summary>
    internal class SqlFormatterCaseFunction : Formatter
    {
        ///<summary>
        /// Constructor.
        ///</summary>
        public SqlFormatterCaseFunction(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {

        }

        /// <summary>
        /// Formatting CASE function
        /// </summary>
        /// <param name="token"></param>
        /// <param name="formattingContext"></param>
        /// <returns></returns>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            var firstToken = token.AsNonterminal.LeftmostTerminalNonComment;
            var lastToken = token.AsNonterminal.RightmostTerminalNonComment;
            // Column-list options are used here because the comma check below concerns CASE as an
            // element of a column list.
            ListFormattingOptions listOption = m_options.ListOptions.Get(ListType.Columns);

            if (firstToken != null && lastToken != null)
            {
                // An After tag with offset 0 relative to the first token itself makes the
                // following lines indent from the CASE token's position. The Decrement tag after
                // the last token closes that indent.
                SqlFormatterHelper.SetIndentTag(firstToken, new RelativeIndentTag(firstToken, 0, m_options, IndentApplyType.After));
                SqlFormatterHelper.SetIndentTag(lastToken, new DecrementIndentTag(IndentApplyType.After));

                //The token placed before is ','
                var commaToken = firstToken.AsTerminal.PreviousTerminalNonComment;
                // The text is trimmed before comparison, so a comma with surrounding whitespace
                // still matches. This path is skipped when the column options say not to indent
                // commas.
                if (commaToken != null && commaToken.Text.Trim().Equals(",") && !listOption.DoNotIndentComma)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(firstToken);
                    // Steps back past the comma to the element before it, which becomes the
                    // alignment anchor.
                    commaToken = commaToken.PreviousTerminalNonComment;
                    if (commaToken != null)
                    {
                        // Clears whatever the token's TagObject held before the Before tag
                        // relative to that earlier element is attached.
                        firstToken.TagObject = null;
                        SqlFormatterHelper.SetIndentTag(firstToken, new RelativeIndentTag(commaToken, 0,
                            m_options, IndentApplyType.Before));
                    }
                }
            }
        }
    }
}
