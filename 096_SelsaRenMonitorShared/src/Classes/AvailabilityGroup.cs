/*
 * Serializable data holders for availability-database monitoring. They hold per-database detail
 * values keyed by group and database id, lists of those values for each detail kind, and a
 * database paired with its measured states, queue sizes and queue alerts. The classes carry values
 * only and contain no logic.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Shared.Classes
{
    ///<summary>
    /// Availability Database details 
    /// </summary>
    [Serializable]
    public class AvailabilityDatabaseDetailsData
    {
        /// <summary>
        /// GroupId together with DatabaseId tells which database a Value belongs to.
        /// </summary>
        public Guid GroupId { get; set; }
        public int DatabaseId { get; set; }
        public string Value { get; set; }
    }

    ///<summary>
    /// Availability Database details 
    /// </summary>
    [Serializable]
    public class AvailabilityDatabaseDetails
    {
        /// <summary>
        /// Each property holds the values of one detail kind. The values are matched to databases
        /// through GroupId and DatabaseId.
        /// </summary>
        public IEnumerable<AvailabilityDatabaseDetailsData> SuspendedReason { get; set; }
        public IEnumerable<AvailabilityDatabaseDetailsData> LastSent { get; set; }
        public IEnumerable<AvailabilityDatabaseDetailsData> LastReceived { get; set; }
        public IEnumerable<AvailabilityDatabaseDetailsData> LastHardened { get; set; }
        public IEnumerable<AvailabilityDatabaseDetailsData> LastRedone { get; set; }
    }

    ///<summary>
    /// Availability database
    /// </summary>
    [Serializable]
    public class AvailabilityDatabaseEx
    {
        /// <summary>
        /// The database, together with its measured state, synchronization values and queue sizes.
        /// </summary>
        public MonitorAvailabilityDatabase Database { get; set; }
        public MonitorMeasuredValue State { get; set; }
        public MonitorMeasuredValue SyncState { get; set; }
        public MonitorMeasuredValue SyncHealth { get; set; }
        public MonitorMeasuredValue RecoveryQueue { get; set; }
        public MonitorMeasuredValue LogSendQueue { get; set; }

        /// <summary>
        /// Alert lists kept beside the RecoveryQueue and LogSendQueue measurements.
        /// </summary>
        public IEnumerable<MonitorAlert> RecoveryQueueAlerts { get; set; }
        public IEnumerable<MonitorAlert> LogSendQueueAlerts { get; set; }

    }
}
