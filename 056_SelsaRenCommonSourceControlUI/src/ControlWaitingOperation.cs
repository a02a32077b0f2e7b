using System;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI
{
    /// <summary>
    /// Class for showing waiting cursor during operation
    /// </summary>
    public class ControlWaitingOperation : IDisposable
    {
        #region Fields..

        private Control m_control = null;

        #endregion Fields..

        #region Constructors..

        /// <summary>
        /// Constructor for operation waiting cursor
        /// </summary>
        /// <param name="control">Control that should show waiting cursor</param>
        public ControlWaitingOperation(Control control)
        {
            m_control = control;
            // A null control throws here, before any cursor is set.
            m_control.Cursor = Cursors.WaitCursor;
        }

        #endregion Constructors..

        #region Methods..

        /// <summary>
        /// Method for executing dispose that will reset cursor to default state
        /// </summary>
        public void Dispose()
        {
            // This always sets the default cursor and does not restore the earlier one. Use the
            // object in a using block so the cursor resets even on exceptions.
            m_control.Cursor = Cursors.Default;
        }

        #endregion Methods..
    }
}
