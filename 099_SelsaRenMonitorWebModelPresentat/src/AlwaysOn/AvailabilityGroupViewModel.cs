/*
 * Holds one availability group with its replica list. The primary replica's name and operational
 * state are derived from that list on each read rather than stored.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Properties;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AvailabilityGroupViewModel
    {
        public AvailabilityGroupViewModel()
        {
            // Both derived properties call Find on Replicas directly, so the list must not be
            // null; the constructor starts it empty.
            Replicas = new List<AvailabilityReplicaViewModel>();
        }

        public Guid Id { get; set; }
        public Guid GroupId { get; set; }
        public Guid WsfcClusterParent { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Find returns the first replica whose Role equals the Primary description text; with no
        /// match, ?. and ?? give string.Empty, e.g. a group whose replicas are all secondaries
        /// yields an empty name.
        /// </summary>
        public string PrimaryReplica { get => (Replicas.Find(x => x.Role == ReplicaRole.Primary.GetEnumDescription()))?.Name ?? string.Empty; }
        public string ReplicaState { get => (Replicas.Find(x => x.Role == ReplicaRole.Primary.GetEnumDescription()))?.OperationalState ?? string.Empty; }
        public string BackupPreference { get; set; } = GuiStrings.NA;
        public int FailureConditionLevel { get; set; }
        public int HealthCheckTimeout { get; set; }
        public List<AvailabilityReplicaViewModel> Replicas { get; set; }
    }
}
