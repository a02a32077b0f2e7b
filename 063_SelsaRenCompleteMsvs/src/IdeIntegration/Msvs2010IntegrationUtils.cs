using System;
using System.Windows.Forms;

namespace SelsaRen.Complete.Msvs.IdeIntegration
{
    /// <summary>
    /// Finds the WinForms script editor inside a Visual Studio 2010 query
    /// window (user32, Windows only).
    /// </summary>
    internal static class Msvs2010IntegrationUtils
    {
        /// <summary>
        /// The first window under the script window that is a WinForms control; null when there is none.
        /// </summary>
        internal static Control FindScriptEditor(IntPtr scriptWindowHandle)
        {
            Control scriptEditor = null;
            NativeMethods.EnumChildWindows(scriptWindowHandle, (handle, parameter) =>
            {
                scriptEditor = Control.FromHandle(handle);
                return scriptEditor == null;
            }, IntPtr.Zero);

            return scriptEditor;
        }
    }
}
