// Stand-in for the DevExpress grid views (XtraGrid, not served by NuGet): BeforeLeaveRow (the focus stays on a row its handlers do not allow to be left),
// FocusedRowObjectChanged (with the row object focused) and the row handle of a data-source index (int.MinValue when it shows no row).
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private RowAllowEventHandler m_beforeLeaveRow;
        private bool m_beforeLeaveRowHooked;
        private FocusedRowObjectChangedEventHandler m_focusedRowObjectChanged;
        private bool m_focusedRowObjectChangedHooked;

        public event RowAllowEventHandler BeforeLeaveRow
        {
            add
            {
                m_beforeLeaveRow += value;
                if (m_beforeLeaveRowHooked || Grid == null)
                    return;
                m_beforeLeaveRowHooked = true;
                Grid.RowValidating += (s, e) =>
                {
                    var args = new RowAllowEventArgs(e.RowIndex);
                    m_beforeLeaveRow?.Invoke(this, args);
                    e.Cancel = !args.Allow;
                };
            }
            remove { m_beforeLeaveRow -= value; }
        }

        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged
        {
            add
            {
                m_focusedRowObjectChanged += value;
                if (m_focusedRowObjectChangedHooked)
                    return;
                m_focusedRowObjectChangedHooked = true;
                FocusedRowChanged += (s, e) =>
                    m_focusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(e.FocusedRowHandle, GetRow(e.FocusedRowHandle)));
            }
            remove { m_focusedRowObjectChanged -= value; }
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            var rows = DataSource as IList;
            if (Grid == null || rows == null || dataSourceIndex < 0 || dataSourceIndex >= rows.Count)
                return int.MinValue;
            var row = Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ReferenceEquals(r.DataBoundItem, rows[dataSourceIndex]));
            return row?.Index ?? int.MinValue;
        }
    }
}
