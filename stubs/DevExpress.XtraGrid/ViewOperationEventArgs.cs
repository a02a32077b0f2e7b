// Stand-in for the DevExpress grid view registration event arguments (XtraGrid, not served by NuGet)
using System;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }

    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
}
