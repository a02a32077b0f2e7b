namespace SelsaRen.Comply.Reports.Shared
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// The central's reports handler (011's ReportsActor) loads a page of events and sends it with their before/after changes
    /// and the report's total.
    /// </summary>
    public abstract partial class ReportBase<T>
    {
        /// <summary>
        /// Loads the report's page (the common and the custom report alike).
        /// </summary>
        public void Load()
        {
            InitializeDbManager();
            PrepareFiltersAndData(false, false);
        }

        public long GetTotalRows()
        {
            UpdateTotalRows();
            return Pager.TotalRows;
        }

        /// <summary>
        /// Restricts the before/after changes to those of the loaded page's events.
        /// </summary>
        public void LoadBeforeAfterChanges()
        {
            var parameters = Manager.EventsView.Select((e, i) => new SqlParameter("@BeforeAfterEventId" + i, e.Id)).ToList();
            Manager.BeforeAfterChangesView.AppendFilterRaw(
                parameters.Count == 0 ? "1 = 0" : "BeforeAfterEventId IN (" + string.Join(",", parameters.Select(p => p.ParameterName)) + ")",
                parameters);
        }
    }
}
