/*
 * A callback that returns the active window's native handle as an IntPtr.
 */
using System;

namespace SelsaRen.Complete.Types
{
    public delegate IntPtr GetActiveWindowHandleHandler();
}
