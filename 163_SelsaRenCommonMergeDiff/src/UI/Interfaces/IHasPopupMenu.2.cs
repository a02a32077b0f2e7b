/*
 * Lets a control say whether its popup menu should offer merge items.
 */
namespace SelsaRen.Common.MergeDiff.UI.Interfaces
{
    public interface IHasPopupMenu
    {
       bool ShouldShowMergeItems { get; }
    }
}
