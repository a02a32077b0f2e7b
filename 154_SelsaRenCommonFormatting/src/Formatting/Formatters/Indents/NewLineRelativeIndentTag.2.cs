/*
 * Extends RelativeIndentTag by also moving a target token. Process first pushes the common token's
 * column plus the offset, then passes the target to a new-line shift helper. saveGarbage selects
 * the helper variant that keeps the existing garbage. The target and the common token may be
 * different tokens.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class NewLineRelativeIndentTag : RelativeIndentTag
    {
        #region Fields

        private readonly Token m_targetToken;
        private readonly bool m_saveGarbage;

        #endregion Fields


        #region Constructors

        internal NewLineRelativeIndentTag(
            Token targetToken,
            Token commonToken, int incrementedPosition, FormattingOptions options, IndentApplyType applyType, bool saveGarbage) :
            base(commonToken, incrementedPosition, options, applyType)
        {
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
            // The column is measured before the shift, so it reflects where the common token stood
            // before the target was moved.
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
