/*
 * Serializable progress message for log collection that carries a finished flag and the servers
 * still pending.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommLogsCollectingProgress : CommMessageBase
    {
        /// <summary>
        /// Chaining to (true, null) makes a bare instance read as finished, with RemainingServers
        /// null.
        /// </summary>
        public CommLogsCollectingProgress()
            : this(true, null)
        {
        }

        public CommLogsCollectingProgress(bool isFinished, IEnumerable<InstanceId> remainingServers)
        {
            IsFinished = isFinished;
            RemainingServers = remainingServers;
        }

        public bool IsFinished { get; set; }

        public IEnumerable<InstanceId> RemainingServers { get; set; }
    }
}
