/*
 * Takes a script window's first child window, with no class or title filter, and returns it as a
 * WinForms Control.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.IdeIntegration
{
    internal static class Ssms2012IntegrationUtils
    {
        internal static Control FindScriptEditor(IntPtr scriptWindowHandle)
        {
            IntPtr editHandle = FindScriptEditorHandle(scriptWindowHandle);

            // Control.FromHandle returns null when no WinForms control owns the handle, which
            // includes IntPtr.Zero when there is no child window.
            return Control.FromHandle(editHandle);
        }

        private static IntPtr FindScriptEditorHandle(IntPtr scriptWindowHandle)
        {
            return NativeMethods.FindWindowEx(scriptWindowHandle, IntPtr.Zero, null, null);
        }
    }
}
