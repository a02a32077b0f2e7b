/*
 * Declares user32.dll P/Invoke entry points for finding a child window, reading a window's title
 * length and text, and reparenting a window.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SelsaRen.SourceControl.Ssms.IdeIntegration
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindowEx(
            IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        internal static extern Int32 GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// nMaxCount includes the terminating null, so the StringBuilder needs room for at least
        /// the text length plus one.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("User32.dll")]
        internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
