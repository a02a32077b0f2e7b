/*
 * Exposes a raw window handle as an IWin32Window, so it can serve wherever WinForms expects an
 * owner window.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Controls
{
    internal class WindowWrapper : IWin32Window
    {
        public IntPtr Handle
        {
            get; 
            private set;
        }

        public WindowWrapper(IntPtr hwnd)
        {
            Handle = hwnd;
        }
    }
}
