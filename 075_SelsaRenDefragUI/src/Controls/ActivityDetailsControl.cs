using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Extensions;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// The details panel under the activities: the focused activity's fragmentation, pages and fragments before and
    /// after it ran.
    /// </summary>
    public class ActivityDetailsControl : XtraUserControl, IGridControl
    {
        private readonly GridControl m_grid;
        private readonly GridView m_gridView;

        public ActivityDetailsControl()
        {
            m_grid = new GridControl { Dock = DockStyle.Fill };
            m_gridView = new GridView(m_grid);
            m_grid.ViewCollection.Add(m_gridView);

            m_gridView.OptionsBehavior.ReadOnly = true;
            m_gridView.OptionsBehavior.Editable = false;
            m_gridView.OptionsBehavior.AutoPopulateColumns = false;
            m_gridView.OptionsView.ShowIndicator = false;
            m_gridView.OptionsView.ColumnAutoWidth = true;

            m_gridView.Columns.AddVisibleNumeric(nameof(Activity.FragmentationBefore), "Fragmentation before", "N2");
            m_gridView.Columns.AddVisibleNumeric(nameof(Activity.FragmentationAfter), "Fragmentation after", "N2");
            m_gridView.Columns.AddVisibleNumeric(nameof(Activity.PagesBefore), "Pages before", "N0");
            m_gridView.Columns.AddVisibleNumeric(nameof(Activity.PagesAfter), "Pages after", "N0");
            m_gridView.Columns.AddVisibleNumeric(nameof(Activity.FragmentsBefore), "Fragments before", "N0");
            m_gridView.Columns.AddVisibleNumeric(nameof(Activity.FragmentsAfter), "Fragments after", "N0");

            Controls.Add(m_grid);
        }

        public GridView GridView => m_gridView;

        /// <summary>Shows the numbers of the activity (its statistics rows).</summary>
        public void ShowDetails(Activity[] statistics)
        {
            m_grid.DataSource = statistics;
        }

        public void ClearDetails()
        {
            m_grid.DataSource = null;
        }
    }
}
