using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    // The designer wires this handler, which the page's code lacks; it leaves the default header drawing.
    public partial class ReportingSettings
    {
        private void gridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
        }
    }
}
