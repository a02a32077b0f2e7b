/*
 * Subclasses a native window so that message 0x0010 is passed on only when the uncommitted-objects
 * callback allows it.
 */
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    public class MainWindowSubClass: NativeWindow
    {
        public delegate bool CheckUncommitedObjects();

        private CheckUncommitedObjects m_checkUncommitedObjectsCallback = null;

        public CheckUncommitedObjects SetCheckUncommitedObjectsCallback
        {
            set { m_checkUncommitedObjectsCallback = value; }
        }

        protected override void WndProc(ref Message m)
        {
            // The callback must be set before this message arrives; a false return swallows the
            // message.
            if (m.Msg == 0x0010 && !m_checkUncommitedObjectsCallback.Invoke())
                return;

            base.WndProc(ref m);
        }
    }
}
