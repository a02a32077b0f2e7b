namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Adds the per-line execution time and hit count to the parameter data. Both setters notify
    /// unconditionally.
    /// </summary>
    public class ProcedureDetailsViewModel : ProcedureParametersBaseViewModel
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

        private int m_hitsNumber;

        /// <summary>
        /// Gets or sets the hits number.
        /// </summary>
        /// <value>
        /// The hits number.
        /// </value>
        public int HitsNumber
        {
            get { return m_hitsNumber; }
            set
            {
                m_hitsNumber = value;
                RaisePropertyChanged("HitsNumber");
            }
        }

    }
}
