/*
 * Converts between the highlighting Location type and System.Drawing.Point, and wraps raw window
 * handles for WinForms calls that take an IWin32Window.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace SelsaRen.Complete.Helpers
{
    public class UIHelper
    {
        #region Methods
        public static System.Drawing.Point LocationToPoint(SelsaRen.Common.Formatting.SyntaxHighlighting.Location location)
        {
            if (location == null)
            {
                return Point.Empty;
            }

            return new Point(location.Column, location.Line);
        }
        public static SelsaRen.Common.Formatting.SyntaxHighlighting.Location PointToLocation(System.Drawing.Point point)
        {
            // Passes Y then X, mirroring LocationToPoint, which puts Line in Y and Column in X.
            return new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(point.Y, point.X);
        }

        /// <summary>
        /// Lets a native handle act as the owner for WinForms calls that take an IWin32Window; the
        /// handle is stored as given.
        /// </summary>
        public static IWin32Window IntPtrToIWin32Window(IntPtr hwnd)
        {
            return new WindowWrapper(hwnd);
        }

        class WindowWrapper : IWin32Window
        {
            private readonly IntPtr m_hwnd;

            public WindowWrapper(IntPtr handle)
            {
                m_hwnd = handle;
            }

            public IntPtr Handle { get { return m_hwnd; } }
        }
        #endregion
    }
}
