using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Interface for forms that have a navigation scrollbar.
    /// </summary>
    internal interface IHasNavigationScrollbar
    {
        #region Properties

        /// <summary>
        /// Text viewer instance
        /// </summary>
        TextViewerUI TextViewer { get; }

        #endregion

        /// <summary>
        /// Return diff level for a selected line
        /// </summary>
        /// <param name="lineIndex">Line index that we want diff level for</param>
        /// <returns>Diff level of the selected line</returns>
        DiffLevels GetDiffLevel(int lineIndex);
    }
}
