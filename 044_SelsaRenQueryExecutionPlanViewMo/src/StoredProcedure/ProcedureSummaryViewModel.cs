namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Parameter history with the number and text of one line. Both setters raise notifications by
    /// literal name.
    /// </summary>
    public class ProcedureSummaryViewModel : ProcedureParametersHistoryViewModel
    {
        private int m_maxLineNumber;

        /// <summary>
        /// Gets or sets the maximum line number.
        /// </summary>
        /// <value>
        /// The maximum line number.
        /// </value>
        public int MaxLineNumber
        {
            get { return m_maxLineNumber; }
            set
            {
                m_maxLineNumber = value;
                RaisePropertyChanged("MaxLineNumber");
            }
        }

        private string m_maxLineText;

        /// <summary>
        /// Gets or sets the maximum line text.
        /// </summary>
        /// <value>
        /// The maximum line text.
        /// </value>
        public string MaxLineText
        {
            get { return m_maxLineText; }
            set
            {
                m_maxLineText = value;
                RaisePropertyChanged("MaxLineText");
            }
        }

    }
}
