/*
 * Indents to the column where a reference token begins, plus a fixed offset, so the following
 * lines line up under that token.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class RelativeIndentTag : AfterOrBeforeIndentTag
    {
        protected readonly Token m_commonToken;
        protected readonly int m_incrementedPosition;
        protected readonly FormattingOptions m_options;

        internal RelativeIndentTag(Token commonToken, int incrementedPosition, FormattingOptions options, IndentApplyType applyType) :
            base(applyType)
        {
            m_commonToken = commonToken;
            m_incrementedPosition = incrementedPosition;
            m_options = options;
        }

        internal override void Process(IndentData data)
        {
            int valueSize = 0;

            var commonToken = m_commonToken;

            // A nonterminal that starts with a comment is measured from the first non-comment
            // token after the comment, so the comment's column is not used.
            if (commonToken is NonterminalToken nt && nt.LeftmostTerminal != null && nt.LeftmostTerminal.IsComment)
            {
                commonToken = nt.LeftmostTerminal.NextNonComment();
            }

            if (commonToken != null)
            {
                // The column comes from GetLengthFromBeginStringWithTab, with tabs counted as
                // GeneralSpaceCountInTab spaces; a nonterminal is measured at its leftmost
                // terminal.
                valueSize = SqlFormatterHelper.GetLengthFromBeginStringWithTab(commonToken.IsTerminal ? commonToken.AsTerminal : commonToken.AsNonterminal.LeftmostTerminal, m_options.GeneralSpaceCountInTab);
            }
            // With no reference token left, the offset alone becomes the indent; a token at column
            // 8 with an offset of 2 gives 10.
            IndentData.SetIndentToAlways(valueSize + m_incrementedPosition, data.Indents);
        }
    }
}
