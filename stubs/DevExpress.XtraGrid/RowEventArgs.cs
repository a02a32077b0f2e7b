// Stand-in for the DevExpress grid row event arguments (XtraGrid, not served by NuGet)
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);
}
