/*
 * Holds the state of one database in an availability group. Guids link it to its parent, database
 * group, availability group and replica, and status strings sit beside optional queue sizes and
 * log times.
 */
using SelsaRen.Monitor.Shared.Properties;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AvailabilityDatabaseViewModel
    {
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public int DatabaseId { get; set; }
        public Guid DatabaseGroupId { get; set; }
        public Guid AvailabilityGroupId { get; set; }
        public Guid ReplicaId { get; set; }

        public string DatabaseName { get; set; }
        /// <summary>
        /// The status strings start at GuiStrings.NA, so an unset status shows that text instead of
        /// being null.
        /// </summary>
        public string SynchronizationState { get; set; } = GuiStrings.NA;
        public string SynchronizationHealth { get; set; } = GuiStrings.NA;
        public string State { get; set; } = GuiStrings.NA;
        public bool Suspended { get; set; }
        public string SuspendedReason { get; set; } = GuiStrings.NA;

        /// <summary>
        /// Queue sizes and times are nullable, so a missing reading stays distinct from zero or a
        /// default date.
        /// </summary>
        public double? RecoveryQueue { get; set; }
        public double? LogSendQueue { get; set; }
        public DateTime? LastSentTime { get; set; }
        public DateTime? LastReceivedTime { get; set; }
        public DateTime? LastHardenedTime { get; set; }
        public DateTime? LastRedoneTime { get; set; }
    }
}
