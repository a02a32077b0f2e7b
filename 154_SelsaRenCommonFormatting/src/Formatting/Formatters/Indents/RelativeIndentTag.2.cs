/*
 * Pushes an indent equal to a common token's start column plus a fixed offset. If the common token
 * is a nonterminal that begins with a comment, the column is taken from the first non-comment
 * token after it. A null common token, or nothing after the comment, gives column 0. The result is
 * clamped to 0 and pushed onto the indent stack.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class RelativeIndentTag : AfterOrBeforeIndentTag
    {
        #region Fields

        /// <summary>
        /// These fields are protected so subclasses can read them, but only Process uses them here.
        /// </summary>
        protected readonly Token m_commonToken;
        protected readonly int m_incrementedPosition;
        protected readonly FormattingOptions m_options;

        #endregion Fields


        #region Constructors

        internal RelativeIndentTag(Token commonToken, int incrementedPosition, FormattingOptions options, IndentApplyType applyType) : base(applyType)
        {
            m_commonToken = commonToken;
            m_incrementedPosition = incrementedPosition;
            m_options = options;
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            var commonPosition = 0;
            if (m_commonToken != null)
            {
                var notCommentToken = m_commonToken;
                if (notCommentToken is NonterminalToken nonterminalToken)                
                {
                    // A leading comment is skipped, so the indent follows the code rather than the
                    // comment. NextNonComment may return a token outside this nonterminal.
                    if (nonterminalToken.LeftmostTerminal != null && nonterminalToken.LeftmostTerminal.IsComment)
                    {
                        notCommentToken = nonterminalToken.LeftmostTerminal.NextNonComment();
                    }
                }

                // The value is null when no non-comment token follows, and then the column stays
                // 0.
                if (notCommentToken != null)
                {
                    // A nonterminal is measured at its leftmost terminal.
                    commonPosition = SqlFormatterHelper.GetLengthFromBeginStringWithTab(
                        notCommentToken.IsTerminal
                            ? notCommentToken.AsTerminal
                            : notCommentToken.AsNonterminal.LeftmostTerminal, m_options.GeneralSpaceCountInTab);
                }
            }

            // For example, a common token at column 7 with offset 2 pushes 9. A negative total is
            // clamped to 0.
            IndentData.SetIndentToAlways(commonPosition + m_incrementedPosition, data.Indents);
        }

        #endregion Methods

    }
}
