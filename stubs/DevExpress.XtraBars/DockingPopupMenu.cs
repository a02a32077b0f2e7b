// Stand-in for DevExpress XtraBars docking: the dock manager's context menu event (the stand-in shows no such menu, so it is never raised)
using System.ComponentModel;

namespace DevExpress.XtraBars.Docking
{
    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public partial class DockManager
    {
        public event PopupMenuShowingEventHandler PopupMenuShowing;
    }
}
