/*
 * Turns alignment on for its token's subtree. ProcessBefore raises the align counter and
 * ProcessAfter lowers it, so nested tags stack correctly.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class EnableAlignTag : IndentTagBase
    {
        #region Methods

        internal override void ProcessBefore(IndentData data)
        {
            data.EnableAlign();
        }

        internal override void ProcessAfter(IndentData data)
        {
            data.DisableAlign();
        }

        #endregion Methods
    }
}
