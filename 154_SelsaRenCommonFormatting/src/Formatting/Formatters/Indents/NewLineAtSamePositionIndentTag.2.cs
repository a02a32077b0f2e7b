/*
 * Keeps the indent at a target token's own column. If the target already begins a line, the
 * current indent is pushed again unchanged. Otherwise the base class pushes the target's column
 * and passes the target to the new-line shift helper.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class NewLineAtSamePositionIndentTag : NewLineRelativeIndentTag
    {
        #region Constructors

        internal NewLineAtSamePositionIndentTag(

            Token targetToken,
            FormattingOptions options, IndentApplyType applyType, bool saveGarbage) :
            base(targetToken, targetToken, 0, options, applyType, saveGarbage)
        {
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            // Both branches push exactly one value, so the stack depth after Process is the same
            // either way.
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
