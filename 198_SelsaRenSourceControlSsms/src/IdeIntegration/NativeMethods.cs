/*
 * Win32 user32 imports for finding windows by class or title, reading a window's caption, and
 * moving a window under a new parent window.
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
													IntPtr hwndParent,
													IntPtr hwndChildAfter,
													String lpszClass,
													String lpszWindow);
		
		[DllImport("user32.dll")]
		internal static extern int GetWindowTextLength(IntPtr hWnd);
		
		/// <summary>
		/// Size the buffer from GetWindowTextLength plus one, since nMaxCount counts the
		/// terminating null.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("User32.dll")]
		internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
