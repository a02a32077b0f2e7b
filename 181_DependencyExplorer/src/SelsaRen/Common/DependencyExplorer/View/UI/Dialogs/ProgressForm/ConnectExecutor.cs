/*
 * Wraps the database connect step as a progress-bar job. The constructor captures the controller,
 * connection info and optional filter settings, and Execute hands the bar's progress reporter and
 * the filter settings to the controller's Connect.
 */
using System.Collections.Generic;
using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Executor for connecting
    /// </summary>
    class ConnectExecutor : IProgressBarExecutor
    {
        ControllerDependencyExplorerControl m_controller;
        MsSQLConnectionInfo m_session;
        bool m_filter;
        List<string> m_filterList;

        /// <summary>
        /// Filtering defaults to off with no list, so callers can leave out both arguments.
        /// </summary>
        public ConnectExecutor(ControllerDependencyExplorerControl controller, MsSQLConnectionInfo info,
            bool filter = false, List<string> filterList = null)
        {
            this.m_controller = controller;
            m_session = info;
            m_filter = filter;
            m_filterList = filterList;
        }

        public void Execute(EnforceProgressBar progressBar)
        {
            m_controller.Connect(progressBar.ProgressUpdate,m_filter, m_filterList);
        }

        public string Name => "Getting objects from database";
    }
}
