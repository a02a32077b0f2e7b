/*
 * Keeps one flag per procedure tab, and each setter sends MvvmLight's change notification so bound
 * views can follow. The flags are independent: setting one never clears the others, so keeping a
 * single tab active is up to the caller.
 */
using GalaSoft.MvvmLight;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{   
    public class ProcedureTabActiveContentViewModel : ViewModelBase
    {
        /// <summary>
        /// Summary is the only tab that starts active; the other four default to false.
        /// </summary>
        private bool m_summaryTabActive = true;        
        private bool m_scriptViewTabActive;
        private bool m_detailViewTabActive;
        private bool m_historyTabActive;
        private bool m_lazyReportTabActive;

        public bool SummaryTabActive
        {
            get { return m_summaryTabActive; }
            set
            {
                m_summaryTabActive = value;
                // The notification is raised on every assignment, even when the value does not
                // change. The expression form takes the name from the property itself.
                RaisePropertyChanged(() => SummaryTabActive);
            }
        }

        public bool ScriptViewTabActive
        {
            get { return m_scriptViewTabActive; }
            set
            {
                m_scriptViewTabActive = value;
                RaisePropertyChanged(() => ScriptViewTabActive);
            }
        }

        public bool DetailViewTabActive
        {
            get { return m_detailViewTabActive; }
            set
            {
                m_detailViewTabActive = value;
                RaisePropertyChanged(() => DetailViewTabActive);
            }
        }

        public bool HistoryTabActive
        {
            get { return m_historyTabActive; }
            set
            {
                m_historyTabActive = value;
                RaisePropertyChanged(() => HistoryTabActive);
            }
        }
        public bool LazyReportTabActive
        {
            get { return m_lazyReportTabActive; }
            set
            {
                m_lazyReportTabActive = value;
                // This follows the same pattern as the other four flags.
                RaisePropertyChanged(() => LazyReportTabActive);
            }
        }
    }
}
