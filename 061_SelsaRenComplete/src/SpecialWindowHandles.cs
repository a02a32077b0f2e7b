/*
 * These values match the Win32 insert-after handles that SetWindowPos uses for z-ordering.
 */
namespace SelsaRen.Complete
{
    public enum SpecialWindowHandles : int
    {
        HWND_TOP = 0,
        HWND_BOTTOM = 1,
        HWND_TOPMOST = -1,
        HWND_NOTOPMOST = -2
    }
}
