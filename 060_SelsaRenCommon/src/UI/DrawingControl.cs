/*
 * Turns a control's repainting off and back on with the WM_SETREDRAW window message, so many
 * changes can be applied without flicker.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    public class DrawingControl
    {
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Forces a repaint of everything skipped while drawing was off.
            parent.Refresh();
        }

        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }
    }
}
