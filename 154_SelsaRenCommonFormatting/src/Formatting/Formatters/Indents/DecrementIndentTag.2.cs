/*
 * Undoes one indent step by popping the top of the indent stack, which restores the indent
 * underneath. An empty stack is left alone.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class DecrementIndentTag : AfterOrBeforeIndentTag
    {
        #region Constructors

        public DecrementIndentTag(IndentApplyType applyType) : base(applyType)
        {
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            IndentData.DecrementIndentAlways(data.Indents);
        }

        #endregion Methods
    }
}
