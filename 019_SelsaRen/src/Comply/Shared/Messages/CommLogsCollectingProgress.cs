using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommLogsCollectingProgress : CommMessageBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether central server will still wait to arrive and pack logs.
        /// </summary>
        public bool IsFinished { get; set; }

        public IEnumerable<InstanceId> RemainingServers { get; set; }

        /// <summary>
        /// With no arguments, it reports that collecting is finished and no servers remain.
        /// </summary>
        public CommLogsCollectingProgress()
            : this(true, null) { }

        public CommLogsCollectingProgress(bool isFinished, IEnumerable<InstanceId> remainingServers)
        {
            IsFinished = isFinished;
            RemainingServers = remainingServers;
        }

    }
}
