/*
 * Pushes a deeper indent: the current top of the indent stack plus a fixed offset. For example,
 * current 4 plus offset 4 pushes 8. A result below zero is clamped to 0, and an empty stack counts
 * as 0.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class IncrementIndentTag : AfterOrBeforeIndentTag
    {
        #region Fields

        private readonly int m_incrementedPosition;

        #endregion //Fields


        #region Constructors

        internal IncrementIndentTag(int incrementedPosition, IndentApplyType applyType) : base(applyType)
        {
            m_incrementedPosition = incrementedPosition;
        }

        #endregion //Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            IndentData.SetIndentToAlways(
                IndentData.GetCurrentIndent(data.Indents) + m_incrementedPosition,
                data.Indents);
        }

        #endregion //Methods

    }
}
