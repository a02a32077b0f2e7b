using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace SelsaRen.Comply.Gui.Shared.Helpers
{
    /// <summary>
    /// Window handles for the Windows Forms message boxes the screens open, and bringing the running copy forward.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// The Win32 owner of the window that holds the control (none when the control is in no window).
        /// </summary>
        public static System.Windows.Forms.IWin32Window GetWin32FromControl(this DependencyObject control)
        {
            Window window = control as Window ?? Window.GetWindow(control);
            if (window == null)
                return null;
            return new Win32Window(new WindowInteropHelper(window).Handle);
        }

        /// <summary>
        /// Brings the main window of the other running process with this title to the front.
        /// </summary>
        public static void BringToFront(string title)
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                if (process.Id != current.Id && process.MainWindowHandle != IntPtr.Zero && process.MainWindowTitle == title)
                {
                    SetForegroundWindow(process.MainWindowHandle);
                    return;
                }
            }
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private class Win32Window : System.Windows.Forms.IWin32Window
        {
            public Win32Window(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
