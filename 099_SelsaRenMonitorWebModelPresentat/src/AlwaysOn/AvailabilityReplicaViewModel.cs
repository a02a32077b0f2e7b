/*
 * Holds one availability replica, linked by Guid to its parent, node and group. Its role, modes,
 * states and health are display strings, and it also has an enabled flag and a backup priority.
 */
using SelsaRen.Monitor.Shared.Properties;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AvailabilityReplicaViewModel
    {
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public Guid ReplicaId { get; set; }
        public Guid ParentNodeId { get; set; }
        public Guid AvailabilityGroupId { get; set; }
        
        public string Name { get; set; }
        public string ReplicaMetadataId { get; set; }
        /// <summary>
        /// Each status string starts at GuiStrings.NA. AvailabilityGroupViewModel compares Role
        /// against the Primary description to pick the primary replica.
        /// </summary>
        public string Role { get; set; } = GuiStrings.NA;
        public string AvailabilityMode { get; set; } = GuiStrings.NA;
        public string FailoverMode { get; set; } = GuiStrings.NA;
        public string OperationalState { get; set; } = GuiStrings.NA;
        public string ConnectedState { get; set; } = GuiStrings.NA;
        public string RecoveryHealth { get; set; } = GuiStrings.NA;
        public string SynchronizationHealth { get; set; } = GuiStrings.NA;

        public bool Enabled { get; set; }
        public int BackupPriority { get; set; }
    }
}
