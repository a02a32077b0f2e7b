/*
 * Shows the wait cursor on a form while a using block runs, and puts the form's earlier cursor
 * back on Dispose.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    public class WaitingOperation : IDisposable
    {
        private readonly Form form;
        private readonly Cursor cursor;

        public WaitingOperation(Form form)
        {
            this.form = form;
            if(form != null)
            {
                cursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// If the control is on no form, FindForm returns null and no cursor changes.
        /// </summary>
        public WaitingOperation(Control control) : this(control.FindForm())
        {}

        public void Dispose()
        {
            if(form != null)
            {
                form.Cursor = cursor;
            }
        }
    }
}
