/*
 * Plain data holders without change notification: one report entry with its line, text and time,
 * plus a list of parameter names paired with their before and after values.
 */
using System.Collections.ObjectModel;

namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    public class LazyReportDetailsViewModel
    {
        public string AfterValue { get; set; }

        public string BeforeValue { get; set; }

        public string ParameterName { get; set; }

    }

    public class LazyReportViewModel
    {
        public ObservableCollection<LazyReportDetailsViewModel> Details { get; set; }

        public int Line { get; set; }

        public string Text { get; set; }

        public long Time { get; set; }

    }
}
