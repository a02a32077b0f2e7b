namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Adds the parameter values before and after execution to the base line data.
    /// </summary>
    public class ProcedureParametersHistoryViewModel : ProcedureParametersBaseViewModel
    {
        private string m_afterValue;

        /// <summary>
        /// Gets or sets the after value.
        /// </summary>
        /// <value>
        /// The after value.
        /// </value>
        public string AfterValue
        {
            get { return m_afterValue; }
            set
            {
                m_afterValue = value;
                RaisePropertyChanged("AfterValue");
            }
        }

        private string m_beforeValue;

        /// <summary>
        /// Gets or sets the before value.
        /// </summary>
        /// <value>
        /// The before value.
        /// </value>
        public string BeforeValue
        {
            get { return m_beforeValue; }
            set
            {
                m_beforeValue = value;
                RaisePropertyChanged("BeforeValue");
            }
        }

    }
}
