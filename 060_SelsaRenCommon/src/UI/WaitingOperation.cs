/*
 * Shows the wait cursor on a form while an operation runs, and restores the form's earlier cursor
 * when the instance is disposed.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    public class WaitingOperation : System.IDisposable
    {
        private readonly Form form;
        private readonly Cursor cursor;

        public WaitingOperation(Form form)
        {
            this.form = form;
            if (form != null)
            {
                cursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// If the control has no parent form, nothing changes.
        /// </summary>
        public WaitingOperation(Control control)
            : this(control.FindForm())
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (form != null)
                form.Cursor = cursor;
        }

        #endregion
    }
}
