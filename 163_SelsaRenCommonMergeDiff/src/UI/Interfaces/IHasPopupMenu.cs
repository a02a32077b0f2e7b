namespace SelsaRen.Common.MergeDiff.UI.Interfaces
{
    /// <summary>
    /// Interface for forms that have context menu.
    /// </summary>
    public interface IHasPopupMenu
    {
        #region Properties
        /// <summary>
        /// Flag for showing merge items in the context menu
        /// </summary>
        bool ShouldShowMergeItems { get; }
        #endregion
    }
}
