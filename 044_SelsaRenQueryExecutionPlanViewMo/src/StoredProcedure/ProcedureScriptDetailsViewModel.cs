namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    public class ProcedureScriptDetailsViewModel : ViewModelBase
    {
        private long m_executionTime;

        /// <summary>
        /// Gets or sets the execution time.
        /// </summary>
        /// <value>
        /// The execution time.
        /// </value>
        public long ExecutionTime
        {
            get { return m_executionTime; }
            set
            {
                m_executionTime = value;
                RaisePropertyChanged("ExecutionTime");
            }
        }

        private int m_hitsCount;

        /// <summary>
        /// Gets or sets the hits count.
        /// </summary>
        /// <value>
        /// The hits count.
        /// </value>
        public int HitsCount
        {
            get { return m_hitsCount; }
            set
            {
                m_hitsCount = value;
                RaisePropertyChanged("HitsCount");
            }
        }

    }
}
