namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Temporary enable align until this token left
    /// </summary>
    internal class EnableAlignTag : IndentTagBase
    {
        /// <summary>
        /// Matched with ProcessBefore, so alignment is on only while this token is being processed.
        /// </summary>
        internal override void ProcessAfter(IndentData data)
        {
            data.DisableAlign();
        }

        internal override void ProcessBefore(IndentData data)
        {
            data.EnableAlign();
        }
    }
}
