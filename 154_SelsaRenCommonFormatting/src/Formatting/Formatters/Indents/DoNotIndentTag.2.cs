/*
 * Pushes an indent of zero, so terminals indented while it is on top start at column 0. It stays
 * until something pops it.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class DoNotIndentTag : AfterOrBeforeIndentTag
    {
        #region Constructors

        public DoNotIndentTag(IndentApplyType applyType) : base(applyType)
        {
        }

        #endregion Constructors


        #region Methods

        internal override void Process(IndentData data)
        {
            IndentData.SetIndentToAlways(0, data.Indents);
        }

        #endregion Methods
    }
}
