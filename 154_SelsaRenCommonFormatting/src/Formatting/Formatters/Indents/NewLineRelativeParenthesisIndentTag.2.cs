using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Relative indent that can be made conditional and also moves a target token. With
    /// checkNewLinesBetween set and no new-line characters in the target's parent, nothing is
    /// pushed or shifted. Otherwise it pushes the common token's column plus the offset, then calls
    /// the shift helper on the target. saveGarbage defaults to false, which selects
    /// ShiftTokenOnNewLine.
    /// </summary>
    internal class NewLineRelativeParenthesisIndentTag : RelativeIndentTag
    {
        #region Fields

        private readonly Token m_targetToken;
        private readonly bool m_saveGarbage;
        private readonly bool m_checkNewLinesBetween;

        #endregion Fields


        #region Constructors

        internal NewLineRelativeParenthesisIndentTag(
            Token targetToken,
            Token commonToken, int incrementedPosition, bool checkNewLinesBetween, FormattingOptions options, IndentApplyType applyType, bool saveGarbage = false) :
            base(commonToken, incrementedPosition, options, applyType)
        {
            m_checkNewLinesBetween = checkNewLinesBetween;
            m_targetToken = targetToken;
            m_saveGarbage = saveGarbage;
        }

        #endregion Constructors


        #region Methods

        internal Token TargetToken
        {
            get { return m_targetToken; }
        }

        internal override void Process(IndentData data)
        {
            // When this returns early, Process pushes nothing, unlike the unconditional variant,
            // which always pushes one value.
            if (m_checkNewLinesBetween &&
                SqlFormatterHelper.NewLineCharactersInToken(m_targetToken.Parent) == false)
            {
                return;
            }
            // The common token's column is measured before the target is shifted.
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
