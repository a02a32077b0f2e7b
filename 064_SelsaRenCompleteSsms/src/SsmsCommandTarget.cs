using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// The add-in object SSMS loads: keeps the query windows' connections as the windows report them
    /// </summary>
    public sealed class SsmsCommandTarget
    {
        private static SsmsCommandTarget s_activeSsmsCommandTarget;

        private readonly Dictionary<object, UIConnectionInfo> m_windowConnections = new Dictionary<object, UIConnectionInfo>();
        private object m_activeWindow;
        private string m_activeDatabaseName;

        /// <summary>
        /// Initializes a new instance; it becomes the active one
        /// </summary>
        public SsmsCommandTarget()
        {
            s_activeSsmsCommandTarget = this;
        }

        /// <summary>
        /// Gets the active SsmsCommandTarget
        /// </summary>
        public static SsmsCommandTarget ActiveSsmsCommandTarget
        {
            get { return s_activeSsmsCommandTarget; }
        }

        /// <summary>
        /// Whether the executed queries are run in test mode (rolled back and removed from the editor)
        /// </summary>
        public static bool TestModeOn { get; set; }

        /// <summary>
        /// A query window got a new connection
        /// </summary>
        /// <param name="connectionInfo">The window's new connection</param>
        /// <param name="window">The window (the object given when it got focus)</param>
        public void QueryWindowCompleteConnectionChanged(UIConnectionInfo connectionInfo, object window)
        {
            m_windowConnections[window] = connectionInfo;
            m_activeWindow = window;
            m_activeDatabaseName = null;
        }

        /// <summary>
        /// The active query window switched database within its connection
        /// </summary>
        /// <param name="databaseName">The database the window now uses</param>
        public void QueryWindowDatabaseConnectionChanged(string databaseName)
        {
            m_activeDatabaseName = databaseName;
        }
    }
}
