using System.Collections.Generic;
using SelsaRen.Common.Db;
using DependencyExplorer.Controller;
using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Progress bar UI executor
    /// used for connecting process.
    /// </summary>
    internal class ConnectExecutor :
        IProgressBarExecutor
    {
        #region Constructor

        /// <summary>
        /// Default constructor of the class <see cref="ConnectExecutor"/>
        /// </summary>
        /// <param name="controller">Controller of main DependencyExplorerControl</param>
        /// <param name="info">The database to connect to</param>
        /// <param name="filter">Indicates whether object filtering should be performed during project creation, <code>false</code> by default</param>
        /// <param name="filterList">The list of objects to be included during filtering, <code>null</code> if filtering is turned off by default</param>
        public ConnectExecutor(
            ControllerDependencyExplorerControl controller,
            IDatabaseInfo info,
            bool filter = false,
            List<string> filterList = null)
        {
            // The filter flag and list are passed through unchanged; with the defaults, filtering
            // is off and the list is null.
            m_controller = controller;
            m_session = info;
            m_filter = filter;
            m_filterList = filterList;
        }
        #endregion

        #region IProgressBarExecutor Members

        /// <summary>
        /// Gets the operation name shown in the progress bar window
        /// </summary>
        public string Name
        {
            get { return "Getting objects from database"; }
        }

        /// <summary>
        /// Executes the specified progress bar.
        /// </summary>
        /// <param name="progressBar">The progress bar.</param>
        public void Execute(EnforceProgressBar progressBar)
        {
            // Progress is reported by the controller through the progress bar's updater, so the
            // percentage depends entirely on Connect.
            m_controller.Connect(m_session, progressBar.ProgressUpdate, m_filter, m_filterList);
        }
        #endregion

        #region Private members

        private ControllerDependencyExplorerControl m_controller;
        private IDatabaseInfo m_session;
        /// <summary>
        /// Filter settings are fixed at construction, so one executor always connects with the same
        /// filter.
        /// </summary>
        private readonly bool m_filter;
        private readonly List<string> m_filterList;
        #endregion
    }
}
