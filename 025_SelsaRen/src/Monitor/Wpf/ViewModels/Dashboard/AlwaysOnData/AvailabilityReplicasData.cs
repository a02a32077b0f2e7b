/*
 * Plain data for one availability replica as the dashboard shows it. It holds identity keys, the
 * hosting instance, and status and configuration enums.
 */
namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Shared.CRD.Types;

    public class AvailabilityReplicasData
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Compared with a server's Id in AvailabilityGroupsData.UpdateReplicasStatus to pick which
        /// replicas that server's details refresh.
        /// </summary>
        public Guid ParentId { get; set; }

        /// <summary>
        /// The key used to match this replica to entries in the fetched replica details.
        /// </summary>
        public Guid ReplicaId { get; set; }

        public Guid ParentNodeId { get; set; }

        public Guid AvailabilityGroupId { get; set; }

        public bool IsFailoverCluster { get; set; }

        public string Instance { get; set; }

        public string ReplicaMetadataId { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Stays 0 until a non-null backup priority is reported for this replica.
        /// </summary>
        public int BackupPriority { get; set; }

        public List<List<Guid>> Configs { get; set; }

        /// <summary>
        /// The status enums start at Unknown, so a replica with no reported data shows Unknown
        /// rather than the enum's first member.
        /// </summary>
        public ReplicaRole Role { get; set; } = ReplicaRole.Unknown;

        public AvailabilityMode AvailabilityMode { get; set; } = AvailabilityMode.Unknown;

        public FailoverMode FailoverMode { get; set; } = FailoverMode.Unknown;

        public ReplicaOperationalState OperationalState { get; set; } = ReplicaOperationalState.Unknown;

        public ReplicaConnectedState ConnectedState { get; set; } = ReplicaConnectedState.Unknown;

        public ReplicaRecoveryHealth RecoveryHealth { get; set; } = ReplicaRecoveryHealth.Unknown;

        public ReplicaSynchronizationHealth SynchronizationHealth { get; set; } = ReplicaSynchronizationHealth.Unknown;

        public PrimaryRoleAllowConnections PrimaryRoleAllowConnections { get; set; } = PrimaryRoleAllowConnections.Unknown;

        public SecondaryRoleAllowConnections SecondaryRoleAllowConnections { get; set; } = SecondaryRoleAllowConnections.Unknown;
    }
}
