/*
 * Serializable data holders for availability-replica monitoring. They hold per-replica setting
 * values keyed by replica id, lists of those values for each setting kind, and a replica paired
 * with its measured role, state, connection and health values. There is no logic here, only
 * properties.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Shared.Classes
{
    /// <summary>
    /// Availability Replica details 
    /// </summary>
    [Serializable]
    public class AvailabilityReplicaDetailsData
    {
        /// <summary>
        /// ReplicaId alone links each Value to a replica. Unlike the database detail data, there is
        /// no group id.
        /// </summary>
        public Guid ReplicaId { get; set; }
        public string Value { get; set; }
    }

    ///<summary>
    /// Availability Replica details 
    /// </summary>
    [Serializable]
    public class AvailabilityReplicaDetails
    {
        /// <summary>
        /// Each property carries one setting kind as a list of values matched to replicas by
        /// ReplicaId.
        /// </summary>
        public IEnumerable<AvailabilityReplicaDetailsData> AvailabilityMode { get; set; }
        public IEnumerable<AvailabilityReplicaDetailsData> FailoverMode { get; set; }
        public IEnumerable<AvailabilityReplicaDetailsData> PrimaryAllowConnections { get; set; }
        public IEnumerable<AvailabilityReplicaDetailsData> SecondaryAllowConnections { get; set; }
        public IEnumerable<AvailabilityReplicaDetailsData> BackupPriority { get; set; }
    }

    ///<summary>
    /// Availability replica
    /// </summary>
    [Serializable]
    public class AvailabilityReplicaEx
    {
        /// <summary>
        /// The replica itself. The MonitorMeasuredValue properties below hold its current
        /// measurements.
        /// </summary>
        public MonitorAvailabilityReplica Replica { get; set; }
        public MonitorMeasuredValue Role { get; set; }
        public MonitorMeasuredValue OpsState { get; set; }
        public MonitorMeasuredValue Connected { get; set; }
        public MonitorMeasuredValue RecoveryHealth { get; set; }
        public MonitorMeasuredValue SyncHealth { get; set; }
        public MonitorMeasuredValue SendsToReplica { get; set; }
    }
}
