/*
 * Sets the indent to the current indent plus a fixed offset, before or after the tagged token as
 * its apply type says; a current indent of 4 with an offset of 2 gives 6.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class IncrementIndentTag : AfterOrBeforeIndentTag
    {
        private readonly int m_incrementedPosition;

        internal IncrementIndentTag(int incrementedPosition, IndentApplyType applyType) : base(applyType)
        {
            m_incrementedPosition = incrementedPosition;
        }

        internal override void Process(IndentData data)
        {
            IndentData.SetIndentToAlways(
                IndentData.GetCurrentIndent(data.Indents) + m_incrementedPosition,
                data.Indents);
        }
    }
}
