using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    /// <summary>
    /// Singleton helper class for maintaining the list of audited servers i.e. adding new instances to the list and removing instances that are removed from the items tree
    /// </summary>
    public class ServerOverviewHelper
    {
        /// <summary>
        /// Fired when the instances fetching from the data tree is done as a background listener operation
        /// </summary>
        public event Action<List<ServersTreeItemWrapper>> ServersListFetchingDone;

        /// <summary>
        /// List of the audited instances provided as parameter to event ServersListFetchingDone
        /// </summary>
        private List<ServersTreeItemWrapper> auditedServersList = new List<ServersTreeItemWrapper>();

        /// <summary>
        /// Singleton instance property
        /// </summary>
        private static readonly Lazy<ServerOverviewHelper> m_instance = new Lazy<ServerOverviewHelper>(() => new ServerOverviewHelper());

        /// <summary>
        /// Constructor
        /// </summary>
        public ServerOverviewHelper()
        {
            // Each construction starts another endless polling task, so building instances beyond
            // the singleton multiplies the polling.
            GetServerListData();
        }

        /// <summary>
        /// Gets single instance of the ServerOverviewHelper class
        /// </summary>
        public static ServerOverviewHelper Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Starts the listener background operation for fetching the list of audited instances from the tree
        /// </summary>
        public void GetServerListData()
        {
            // The loop never ends and has no cancellation, so the task runs for the life of the
            // process.
            Task.Run(() =>
            {
                while (true)
                {
                    foreach (ServersTreeItemWrapper server in ServersTreeViewModel.Instance.AuditedInstances)
                    {
                        auditedServersList.Add(server);
                    }

                    // Handlers run on the background thread, not the UI thread, and receive the
                    // shared list itself rather than a copy.
                    ServersListFetchingDone?.Invoke(auditedServersList);

                    // Clearing the same list that was just handed out means a handler holding on
                    // to it will see it emptied right after the event returns.
                    auditedServersList.Clear();
                    // A new list is announced every 5000 ms, which is five seconds.
                    System.Threading.Thread.Sleep(5000);
                }
            });
        }
    }
}
