/*
 * Holds one availability group for the dashboard: its listeners, its replicas and its group-level
 * settings. The primary's instance and operational state are derived from whichever replica
 * currently has the primary role. UpdateReplicasStatus refreshes the configuration of the replicas
 * hosted on one server. It asks the communication layer for that server's replica details and
 * matches each entry to a replica by ReplicaId. Replicas must already be in the list before that
 * call, since it only changes replicas it finds and never adds any.
 */
namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.Monitor.Crd.Api;
    using SelsaRen.Monitor.Shared;
    using SelsaRen.Monitor.Shared.CRD.Types;
    using SelsaRen.Monitor.Communication;

    public class AvailabilityGroupsData
    {
        public List<MonitorAvailabilityListener> Listeners { get; set; } = new List<MonitorAvailabilityListener>();

        public List<AvailabilityReplicasData> Replicas { get; set; } = new List<AvailabilityReplicasData>();

        public Guid Id { get; set; }

        public Guid GroupId { get; set; }

        public Guid WsfcClusterParent { get; set; }

        public bool Enabled { get; set; }

        public string Name { get; set; }

        public BackupPreference BackupPreference { get; set; }

        public string PrimaryInstance
        {
            get
            {
                // Takes the first replica whose role is Primary. If none has that role, for
                // example while every replica still has the default Unknown role, the result is an
                // empty string.
                var primaryReplica = this.Replicas.FirstOrDefault(x => x.Role == ReplicaRole.Primary);
                return primaryReplica == null ? string.Empty : primaryReplica.Instance;
            }
        }

        public string ReplicaState
        {
            get
            {
                // Uses the same primary lookup and returns the enum name of its OperationalState,
                // such as "Unknown" before any state has been set.
                var primaryReplica = this.Replicas.FirstOrDefault(x => x.Role == ReplicaRole.Primary);
                return primaryReplica == null ? string.Empty : primaryReplica.OperationalState.ToString();
            }
        }

        public int FailureConditionLevel { get; set; }

        public int HealthCheckTimeout { get; set; }

        public void UpdateReplicasStatus(MonitorServer server)
        {
            // The details are fetched once for the whole server before the loop, and the same
            // result is reused for each replica.
            var replicasDetails = Communication.Invoke.GetAvailabilityReplicasAllDetails(server);

            // Only replicas whose ParentId equals the server's Id are touched. Replicas on other
            // servers keep their current values.
            foreach (var replica in this.Replicas.Where(x => x.ParentId == server.Id).ToList())
            {
                // When no details come back, this block is skipped and only IsFailoverCluster is
                // refreshed. Every other field keeps its earlier value.
                if (replicasDetails != null)
                {
                    // Each of the five lists is searched by ReplicaId, and the first match wins. A
                    // missing entry leaves that field unchanged.
                    var availabilityMode = replicasDetails.AvailabilityMode.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);
                    var failoverMode = replicasDetails.FailoverMode.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);
                    var primaryRoleAllowConnections = replicasDetails.PrimaryAllowConnections.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);
                    var secondaryRoleAllowConnections = replicasDetails.SecondaryAllowConnections.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);
                    var backupPriority = replicasDetails.BackupPriority.FirstOrDefault(x => x.ReplicaId == replica.ReplicaId);

                    if (availabilityMode != null)
                    {
                        // Enum.Parse needs the reported string to name a member or hold a number,
                        // and it throws on any other text.
                        replica.AvailabilityMode = (AvailabilityMode)Enum.Parse(typeof(AvailabilityMode), availabilityMode.Value);
                    }

                    if (failoverMode != null)
                    {
                        replica.FailoverMode = (FailoverMode)Enum.Parse(typeof(FailoverMode), failoverMode.Value);
                    }

                    if (primaryRoleAllowConnections != null)
                    {
                        replica.PrimaryRoleAllowConnections = (PrimaryRoleAllowConnections)Enum.Parse(typeof(PrimaryRoleAllowConnections), primaryRoleAllowConnections.Value);
                    }

                    if (secondaryRoleAllowConnections != null)
                    {
                        replica.SecondaryRoleAllowConnections = (SecondaryRoleAllowConnections)Enum.Parse(typeof(SecondaryRoleAllowConnections), secondaryRoleAllowConnections.Value);
                    }

                    // Backup priority is also skipped when the entry exists but its Value is null,
                    // so the previous priority stays.
                    if (backupPriority != null && backupPriority.Value != null)
                    {
                        replica.BackupPriority = Convert.ToInt32(backupPriority.Value);
                    }
                }

                // Set whether or not details were returned, from the server's clustering flag.
                replica.IsFailoverCluster = SharedHelpers.IsFailoverCluster(server.IsClustered);
            }
        }
    }
}
