/*
 * Keyword-relative indent that can be made conditional. With checkNewLinesBetween set and no
 * new-line characters in the target's parent, it neither pushes an indent nor shifts the target.
 * Otherwise it pushes the last keyword size plus the offset and calls the shift helper.
 * saveGarbage selects the variant that keeps the existing garbage.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class NewLineKeywordParenthesisIndentTag : KeywordIndentTag
    {
        #region Fields

        private readonly Token m_targetToken;
        private readonly bool m_saveGarbage;
        private readonly bool m_checkNewLinesBetween;

        #endregion Fields


        #region Constructors

        public NewLineKeywordParenthesisIndentTag(
            Token targetToken, int incrementedPosition, bool checkNewLinesBetween, IndentApplyType applyType, bool saveGarbage) : base(incrementedPosition, applyType)
        {
            m_targetToken = targetToken;
            m_saveGarbage = saveGarbage;
            m_checkNewLinesBetween = checkNewLinesBetween;
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            // The parent is read without a null check, so the target must have a parent whenever
            // this flag is set.
            if (m_checkNewLinesBetween &&
                SqlFormatterHelper.NewLineCharactersInToken(m_targetToken.Parent) == false)
            {
                return;
            }
            // The indent is pushed before the target is shifted.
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
