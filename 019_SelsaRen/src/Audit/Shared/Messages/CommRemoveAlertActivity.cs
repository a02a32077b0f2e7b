using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message which is sent from GUI client to server to remove alert data for specified servers
    /// </summary>
    [Serializable]
    public class CommRemoveAlertActivity : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommRemoveAlertActivity"/> class.
        /// </summary>
        /// <param name="servers">Servers with alerts.</param>
        public CommRemoveAlertActivity(IEnumerable<InstanceId> servers)
        {
            // The sequence is stored as given and cannot be replaced after construction.
            this.serversList = servers;
        }

        /// <summary>
        /// Gets list of servers.
        /// </summary>
        public IEnumerable<InstanceId> serversList { get; }
    }
}
