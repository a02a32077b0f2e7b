/*
 * Says whether the popup is placed above or below the referenced line.
 */
namespace SelsaRen.Complete
{
    public enum AutocompletePopupPositionType : int
    {
        AboveLine = 0,
        BelowLine = 1
    }
}
