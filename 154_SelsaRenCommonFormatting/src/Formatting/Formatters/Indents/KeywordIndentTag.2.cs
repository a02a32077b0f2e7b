/*
 * Pushes an indent relative to keywords rather than to the current indent. The value is the last
 * keyword size of the current level plus a fixed offset. For example, keyword size 7 and offset 1
 * push 8, and negative results are clamped to 0.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class KeywordIndentTag : AfterOrBeforeIndentTag
    {
        #region Fields

        private readonly int m_incrementedPosition;

        #endregion Fields


        #region Constructors

        public KeywordIndentTag(int incrementedPosition, IndentApplyType applyType) : base(applyType)
        {
            m_incrementedPosition = incrementedPosition;
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            IndentData.SetIndentToAlways(
                data.LastKeywordSize + m_incrementedPosition,
                data.Indents);
        }

        #endregion Methods
    }
}
