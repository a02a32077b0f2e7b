using System;
using System.Text;

namespace SelsaRen.Complete.Msvs.IdeIntegration
{
    /// <summary>
    /// Finds a Visual Studio 2005/2008 query window's native container under
    /// the IDE's main window (user32, Windows only).
    /// </summary>
    internal static class MsvsIntegrationUtils
    {
        /// <summary>
        /// The first child of the window captioned as the script window; zero when there is none.
        /// </summary>
        internal static IntPtr FindSplitterRootContainerHandle(IntPtr mainWindowHandle, string scriptWindowCaption)
        {
            IntPtr scriptWindowHandle = IntPtr.Zero;
            NativeMethods.EnumChildWindows(mainWindowHandle, (handle, parameter) =>
            {
                StringBuilder caption = new StringBuilder(256);
                NativeMethods.GetWindowText(handle, caption, caption.Capacity);
                if (caption.ToString() != scriptWindowCaption)
                    return true;

                scriptWindowHandle = handle;
                return false;
            }, IntPtr.Zero);

            if (scriptWindowHandle == IntPtr.Zero)
                return IntPtr.Zero;

            IntPtr containerHandle = IntPtr.Zero;
            NativeMethods.EnumChildWindows(scriptWindowHandle, (handle, parameter) =>
            {
                containerHandle = handle;
                return false;
            }, IntPtr.Zero);

            return containerHandle;
        }
    }
}
