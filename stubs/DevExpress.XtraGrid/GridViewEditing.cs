// Stand-in for the DevExpress grid views (XtraGrid, not served by NuGet): the column that fills the view's free width,
// the loading panel flag, ShowingEditor, raised (cancellable) before a cell's editor opens.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private CancelEventHandler m_showingEditor;
        private bool m_showingEditorHooked;

        public GridColumn AutoFillColumn { get; set; }

        /// <summary>Whether the view shows its loading panel over the rows.</summary>
        public bool LoadingPanelVisible { get; set; }

        public event CancelEventHandler ShowingEditor
        {
            add
            {
                m_showingEditor += value;
                if (m_showingEditorHooked || Grid == null)
                    return;
                m_showingEditorHooked = true;
                Grid.CellBeginEdit += (s, e) =>
                {
                    var args = new CancelEventArgs();
                    m_showingEditor?.Invoke(this, args);
                    e.Cancel = args.Cancel;
                };
            }
            remove { m_showingEditor -= value; }
        }
    }
}
