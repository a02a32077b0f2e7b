using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// The grid of the agent's log entries (AlertViewModel rows): level, date, policy, description and message, read only,
    /// with several rows checked at a time.
    /// </summary>
    public class AlertsGridControl : GridControl, IGridControl
    {
        private readonly GridView m_gridView;

        public AlertsGridControl()
        {
            m_gridView = new GridView(this);
            ViewCollection.Add(m_gridView);

            m_gridView.OptionsBehavior.ReadOnly = true;
            m_gridView.OptionsBehavior.Editable = false;
            m_gridView.OptionsBehavior.AutoPopulateColumns = false;
            m_gridView.OptionsSelection.MultiSelect = true;
            m_gridView.OptionsView.ShowIndicator = false;

            m_gridView.Columns.AddVisibleEnum<ServiceLogEntryLevel>(nameof(AlertViewModel.LogEntryLevel), "Level");
            m_gridView.Columns.AddVisibleDateTime(nameof(AlertViewModel.Date), "Date", formatString: "G");
            m_gridView.Columns.AddVisible(nameof(AlertViewModel.Policy), "Policy");
            m_gridView.Columns.AddVisible(nameof(AlertViewModel.Description), "Description");
            m_gridView.Columns.AddVisible(nameof(AlertViewModel.Message), Resources.Message);
        }

        public GridView GridView => m_gridView;
    }
}
