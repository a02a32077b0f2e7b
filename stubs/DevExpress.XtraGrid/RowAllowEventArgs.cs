// Stand-in for the DevExpress grid's row events (XtraGrid, not served by NuGet): whether the focus may leave a row; the row object newly focused.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row) { FocusedRowHandle = focusedRowHandle; Row = row; }
        public int FocusedRowHandle { get; }
        public object Row { get; }
    }

    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
}
