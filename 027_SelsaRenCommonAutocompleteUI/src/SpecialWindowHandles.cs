/*
 * Win32 Z-order pseudo-handles; the values match those SetWindowPos accepts as the window to
 * insert after.
 */
namespace SelsaRen.Common.AutocompleteUI
{
    public enum SpecialWindowHandles
    {
        HWND_TOP = 0,
        HWND_BOTTOM = 1,
        HWND_TOPMOST = -1,
        HWND_NOTOPMOST = -2,
    }
}
