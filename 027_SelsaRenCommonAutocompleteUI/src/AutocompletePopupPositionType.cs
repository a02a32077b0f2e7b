/*
 * Tells whether a popup sits above or below a line; AboveLine is 0, so it is the default value.
 */
namespace SelsaRen.Common.AutocompleteUI
{
    public enum AutocompletePopupPositionType
    {
        AboveLine = 0,
        BelowLine = 1
    }
}
