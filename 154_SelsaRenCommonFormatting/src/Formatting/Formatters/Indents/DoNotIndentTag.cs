using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Do not apply any indents at the all
    /// </summary>
    internal class DoNotIndentTag : AfterOrBeforeIndentTag
    {
        public DoNotIndentTag(IndentApplyType applyType) : base(applyType)
        {
        }

        /// <summary>
        /// Resets to column 0 by pushing a new level, so the outer indent comes back after a later
        /// decrement.
        /// </summary>
        internal override void Process(IndentData data)
        {
            // A push rather than a clear, so a later Decrement restores the earlier indent.
            IndentData.SetIndentToAlways(0, data.Indents);
        }
    }
}
