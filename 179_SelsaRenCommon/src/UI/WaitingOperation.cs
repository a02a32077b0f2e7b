/*
 * Shows a wait cursor on a form for the span of a using block, saving the form's cursor and
 * restoring it on Dispose; a null form makes both steps do nothing.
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
            if (form != null)
            {
                cursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
        }

        public WaitingOperation(Control control)
            : this(control.FindForm())
        {
        }

        public void Dispose()
        {
           if(form != null)
           {
               form.Cursor = cursor;
           }
        }
    }
}
