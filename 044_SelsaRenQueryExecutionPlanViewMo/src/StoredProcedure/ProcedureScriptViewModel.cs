using System.Collections.ObjectModel;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Profiling result for a script: its text and per-line details.
    /// </summary>
    public class ProcedureScriptViewModel : ViewModelBase
    {
        private ObservableCollection<ProcedureScriptDetailsViewModel> m_scriptDetails;

        /// <summary>
        /// Gets or sets the script details.
        /// </summary>
        /// <value>
        /// The script details.
        /// </value>
        public ObservableCollection<ProcedureScriptDetailsViewModel> ScriptDetails
        {
            get { return m_scriptDetails; }
            set
            {
                m_scriptDetails = value;
                RaisePropertyChanged("ScriptDetails");
                // The total depends on the details, so it is re-notified here. Changes inside the
                // collection itself do not raise it.
                RaisePropertyChanged("TotalExecutionTime");
            }
        }

        private string m_scriptText;

        /// <summary>
        /// Gets or sets the script text.
        /// </summary>
        /// <value>
        /// The script text.
        /// </value>
        public string ScriptText
        {
            get { return m_scriptText; }
            set
            {
                m_scriptText = value;
                RaisePropertyChanged("ScriptText");
            }
        }

        /// <summary>
        /// Gets the total execution time.
        /// </summary>
        /// <value>
        /// The total execution time.
        /// </value>
        public long TotalExecutionTime
        {
            get
            {
                var details = ScriptDetails;
                // Returns 1, not 0, when there are no details. An empty collection still sums to
                // 0.
                if (details == null) return 1;
                return details.Sum(s => s.ExecutionTime);
            }
        }

    }
}
