/*
 * Sets the indent from the width recorded for the last keyword plus a fixed offset, without
 * looking at the current indent.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Tag for applying indent based on last keyword
    /// </summary>
    internal class KeywordIndentTag : AfterOrBeforeIndentTag
    {
        private readonly int m_incrementedPosition;

        public KeywordIndentTag(int incrementedPosition, IndentApplyType applyType) : base(applyType)
        {
            m_incrementedPosition = incrementedPosition;
        }

        internal override void Process(IndentData data)
        {
            // With a LastKeywordSize of 6 and an offset of 1, the indent becomes 7, whatever it
            // was before.
            IndentData.SetIndentToAlways(
                data.LastKeywordSize + m_incrementedPosition,
                data.Indents);
        }
    }
}
