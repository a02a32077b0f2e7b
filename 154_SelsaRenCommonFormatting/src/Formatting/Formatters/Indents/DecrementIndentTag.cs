using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Tag for decrementing indent after or before a token
    /// </summary>
    internal class DecrementIndentTag : AfterOrBeforeIndentTag
    {
        /// <summary>
        /// Returns to the previous indent level and takes no offset, so it undoes one earlier Set.
        /// </summary>
        public DecrementIndentTag(IndentApplyType applyType) : base(applyType)
        {
        }
        internal override void Process(IndentData data)
        {
            IndentData.DecrementIndentAlways(data.Indents);
        }
    }
}
