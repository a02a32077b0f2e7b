using System.Collections.Generic;
using FormattingHelpers = SelsaRen.Common.Formatting.Helpers;
using RefactoringHelpers = SelsaRen.Common.Refactoring.Helpers;

namespace SelsaRen.Common.Refactoring.Refactors
{
    /// <summary>
    /// Refactor context
    /// </summary>
    /// <remarks>
    /// This class is used to pass information needed
    /// for refactoring that requires knowledge of
    /// whole refactored script.
    /// </remarks>
    internal class GlobalRefactorContext
    {
        /// <summary>
        /// Only grows. The property hands out the live list, so callers see and can change it.
        /// </summary>
        private readonly List<RefactoringHelpers.DataSource> m_additionalDataSources = new List<RefactoringHelpers.DataSource>();

        /// <summary>
        /// Null until a caller sets it.
        /// </summary>
        private FormattingHelpers.ThreadHelper m_threadHelper;

        /// <summary>
        /// Additional data sources
        /// </summary>
        internal List<RefactoringHelpers.DataSource> AdditionalDataSources
        {
            get
            {
                return this.m_additionalDataSources;
            }
        }

        /// <summary>
        /// Returns or sets thread helper
        /// </summary>
        public FormattingHelpers.ThreadHelper ThreadHelper
        {
            get
            {
                return this.m_threadHelper;
            }
            set
            {
                this.m_threadHelper = value;
            }
        }

        /// <summary>
        /// Adds data source
        /// </summary>
        /// <param name="ds">Data source</param>
        /// <param name="statementNumber">Statement number</param>
        internal void AddDataSource(RefactoringHelpers.DataSource ds, int statementNumber)
        {
            // The number is written into the data source itself, overwriting any earlier value, so
            // adding one instance twice leaves both entries with the last number.
            ds.StatementNumber = statementNumber;
            this.m_additionalDataSources.Add(ds);
        }
    }
}
