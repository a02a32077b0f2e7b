/*
 * Subclasses a native window so that each WM_CLOSE message is first passed to a caller-supplied
 * callback, and the close is dropped when that callback returns false.
 */
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    public class MainWindowSubClass : NativeWindow
    {
        public delegate bool CheckUncommitedObjects();

        public CheckUncommitedObjects SetCheckUncommitedObjectsCallback
        {
            set { m_checkUncommitedObjectsCallback = value; }
        }

        private CheckUncommitedObjects m_checkUncommitedObjectsCallback;

        protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;
            if (msg == (int)Interop.WM.WM_CLOSE)
            {
                // The callback is invoked without a null check, so it has to be assigned before a
                // WM_CLOSE can arrive.
                bool canClose = m_checkUncommitedObjectsCallback();

                if (!canClose)
                {
                    // Returning without calling the base handler discards the message, so the
                    // window stays open.
                    return;
                }
            }

            base.WndProc(ref m);
        }
    }
}
