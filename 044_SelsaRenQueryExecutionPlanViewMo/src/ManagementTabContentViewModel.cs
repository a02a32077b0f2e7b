/*
 * Holds one change-notifying flag for each of the ten tabs in the management tab area, for views
 * to bind to. The flags are independent: setting one true does not clear the others, so any rule
 * that just one tab is active must be kept by the caller. Every setter stores the value and raises
 * notification under the property name written as a literal string, even when the value is
 * unchanged.
 */
using GalaSoft.MvvmLight;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// ViewModel for the management tab content
    /// </summary>
    public class ManagementTabContentViewModel : ViewModelBase
    {
        #region Properties

        #region ExecutionResultsTabActive

        /// <summary>
        /// All flags start false, so no tab is marked active until a caller sets one.
        /// </summary>
        private bool m_executionResultsTabActive;

        public bool ExecutionResultsTabActive
        {
            get { return m_executionResultsTabActive; }
            set
            {
                m_executionResultsTabActive = value;
                // The string must match the property name exactly; if the property is renamed
                // without updating it, bindings are no longer notified.
                RaisePropertyChanged("ExecutionResultsTabActive");
            }
        }

        #endregion ExecutionResultsTabActive

        #region IoReadsTabActive

        private bool m_ioReadsTabActive;

        /// <summary>
        /// Get/Set whether the input/output reads tab is active
        /// </summary>
        public bool IoReadsTabActive
        {
            get { return m_ioReadsTabActive; }
            set
            {
                m_ioReadsTabActive = value;
                RaisePropertyChanged("IoReadsTabActive");
            }
        }
		#endregion IoReadsTabActive

		#region WaitTimesTabActive

		/// <summary>
		/// Write this through WaitTimesTabActive rather than directly, or listeners are not told of
		/// the change.
		/// </summary>
		private bool m_waitTimesTabActive;

        public bool WaitTimesTabActive
        {
            get { return m_waitTimesTabActive; }
            set
            {
                m_waitTimesTabActive = value;
                RaisePropertyChanged("WaitTimesTabActive");
            }
        }

        #endregion WaitTimesTabActive

        #region OperationsTabActive

        /// <summary>
        /// Kept separate from m_operationsTreeTabActive; the operations and operations tree flags
        /// can both be true at once.
        /// </summary>
        private bool m_operationsTabActive;

        public bool OperationsTabActive
        {
            get { return m_operationsTabActive; }
            set
            {
                m_operationsTabActive = value;
                RaisePropertyChanged("OperationsTabActive");
            }
        }

        #endregion OperationsTabActive

        #region QueryParameterTabActive

        private bool m_queryParameterTabActive;

        /// <summary>
        /// Get/Set whether the query parameter tab is active
        /// </summary>
        public bool QueryParameterTabActive
        {
            get { return m_queryParameterTabActive; }
            set
            {
                m_queryParameterTabActive = value;
                // Raised on every set, so assigning true twice notifies twice.
                RaisePropertyChanged("QueryParameterTabActive");
            }
        }
		#endregion QueryParameterTabActive

		#region ColumnsTabActive

		private bool m_columnsTabActive;

        public bool ColumnsTabActive
        {
            get { return m_columnsTabActive; }
            set
            {
                m_columnsTabActive = value;
                RaisePropertyChanged("ColumnsTabActive");
            }
        }

        #endregion ColumnsTabActive

        #region OperationsTreeTabActive

        private bool m_operationsTreeTabActive;

        /// <summary>
        /// Get/Set whether the operations tree tab is active
        /// </summary>
        public bool OperationsTreeTabActive
        {
            get { return m_operationsTreeTabActive; }
            set
            {
                m_operationsTreeTabActive = value;
                RaisePropertyChanged("OperationsTreeTabActive");
            }
        }

		#endregion OperationsTreeTabActive

		#region JoinGraphTabActive

		/// <summary>
		/// Like the other flags, setting this true leaves every other tab flag as it was.
		/// </summary>
		private bool m_joinGraphTabActive;

        /// <summary>
        /// Get/Set whether the join graph tab is active
        /// </summary>
        public bool JoinGraphTabActive
        {
            get { return m_joinGraphTabActive; }
            set
            {
                m_joinGraphTabActive = value;
                RaisePropertyChanged("JoinGraphTabActive");
            }
        }

		#endregion JoinGraphTabActive

		#region XmlViewTabActive

		private bool m_xmlViewTabActive;

        public bool XmlViewTabActive
        {
            get { return m_xmlViewTabActive; }
            set
            {
                m_xmlViewTabActive = value;
                RaisePropertyChanged("XmlViewTabActive");
            }
        }
		#endregion XmlViewTabActive

		#region ComparisonResultsTabActive

		/// <summary>
		/// Last of the ten flags; a new tab needs its own field and property in this same pattern,
		/// with a matching notification string.
		/// </summary>
		private bool m_comparisonResultsTabActive;

        public bool ComparisonResultsTabActive
        {
            get { return m_comparisonResultsTabActive; }
            set
            {
                m_comparisonResultsTabActive = value;
                // Notification is unconditional here as in every other setter of this class.
                RaisePropertyChanged("ComparisonResultsTabActive");
            }
        }

        #endregion ComparisonResultsTabActive

        #endregion Properties
    }
}
