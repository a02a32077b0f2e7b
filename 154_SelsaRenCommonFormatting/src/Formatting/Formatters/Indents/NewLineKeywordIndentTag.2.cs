/*
 * Pushes the keyword-relative indent, which is the last keyword size plus an offset, and then
 * passes the target token to a new-line shift helper. The saveGarbage flag chooses the helper
 * variant that keeps the existing garbage.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class NewLineKeywordIndentTag : KeywordIndentTag
    {
        #region Fields

        private readonly Token m_targetToken;
        private readonly bool m_saveGarbage;

        #endregion Fields


        #region Constructors

        public NewLineKeywordIndentTag(
            Token targetToken, int incrementedPosition, IndentApplyType applyType, bool saveGarbage) : base(incrementedPosition, applyType)
        {
            m_targetToken = targetToken;
            m_saveGarbage = saveGarbage;
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            // The indent is pushed before the shift, so the keyword size is read from the state
            // before the target moves.
            base.Process(data);
            if (m_saveGarbage)
            {
                SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(m_targetToken);
            }
            else
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(m_targetToken);
            }
        }

        #endregion Methods

    }
}
