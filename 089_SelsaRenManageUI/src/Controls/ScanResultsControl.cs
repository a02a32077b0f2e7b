/*
 * Builds the designer layout, then passes the results grid view to a GridViewHelper, which applies
 * standard and multi-selection setup and supplies the handlers for header drawing, mouse clicks
 * and popup menus on that view.
 */
namespace SelsaRen.Manage.UI.Controls
{
    public partial class ScanResultsControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultsControl"/> class
        /// </summary>
        public ScanResultsControl()
        {
            InitializeComponent();
            // InitializeComponent must run first, because gvScanResults is only created there.
            m_gridViewHelper = new SelsaRen.Manage.UI.Classes.GridViewHelper(gvScanResults);
            m_gridViewHelper.SetupStandardGrid();
            m_gridViewHelper.SetupMultiSelection();
            gvScanResults.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            gvScanResults.MouseDown += m_gridViewHelper.GridView_MouseDown;
            gvScanResults.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;
        }
    }
}
