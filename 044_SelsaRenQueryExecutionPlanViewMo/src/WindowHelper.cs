/*
 * Wraps a raw window handle in the Windows Forms IWin32Window interface, for APIs that take a
 * window through that interface.
 */
using System;

using System.Windows.Forms;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class WindowHelper
    {
        public class Wpf32Window : IWin32Window
        {
            public Wpf32Window(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
