/*
 * Like NewLineAtSamePositionIndentTag, but it can be made conditional. When checkNewLinesBetween
 * is set and the target's parent holds no new-line characters, Process does nothing. Otherwise, a
 * target that already begins a line re-pushes the current indent. Any other target pushes its own
 * column and is passed to the shift helper.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class NewLineAtSamePositionParenthesisIndentTag : NewLineRelativeIndentTag
    {
        #region Fields

        private readonly Token m_targetToken;
        private readonly bool m_checkNewLinesBetween;

        #endregion Fields


        #region Constructors

        internal NewLineAtSamePositionParenthesisIndentTag(
            Token targetToken,
            FormattingOptions options, bool checkNewLinesBetween, IndentApplyType applyType, bool saveGarbage) :
            base(targetToken, targetToken, 0, options, applyType, saveGarbage)
        {
            m_targetToken = targetToken;
            m_checkNewLinesBetween = checkNewLinesBetween;
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            // In this early-return case nothing is pushed and the target is not shifted. A paired
            // pop elsewhere would then remove an indent this tag never added.
            if (m_checkNewLinesBetween &&
                SqlFormatterHelper.NewLineCharactersInToken(m_targetToken.Parent) == false)
            {
                return;
            }
            // TargetToken and m_targetToken hold the same token, since the constructor passes
            // targetToken to the base as well.
            if (SqlFormatterHelper.IsTokenOnNewLine(TargetToken, true))
            {
                IndentData.SetIndentToAlways(IndentData.GetCurrentIndent(data.Indents), data.Indents);
            }
            else
            {
                base.Process(data);
            }
        }

        #endregion Methods

    }
}
