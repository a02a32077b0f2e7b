using System;
using System.Windows.Forms;
using System.Windows.Interop;

namespace SelsaRen.Complete.Helpers.FolderSelectDialog
{
    /// <summary>
    /// Wraps a native window handle as an <see cref="IWin32Window" />.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowWrapper" /> class. 
        /// </summary>
        /// <param name="handle">The handle of the window.</param>
        public WindowWrapper(IntPtr handle)
        {
            // Stored as given, without checking. IntPtr.Zero is accepted.
            _hwnd = handle;
        }

        /// <summary>
        /// Gets the handle of the window represented by the instance.
        /// </summary>
        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        private IntPtr _hwnd;
    }
}
