/*
 * Holds one availability database's monitored values for the dashboard. Keys, names and the two
 * queue alert levels are plain auto-properties. Synchronization state and health, database status,
 * suspension, the two queue sizes and four activity timestamps go through setters that store the
 * field and then call the inherited Notify. The class computes nothing: callers assign values, and
 * whatever Notify reaches sees the change.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Wpf.ViewModels.Dashboard.AlwaysOnData
{
    public class AvailabilityDatabasesData : NotifyPropertyChanged
    {
        /// <summary>
        /// Identity and grouping keys are auto-properties, so assigning them does not call Notify.
        /// </summary>
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public int DatabaseId { get; set; }
        public Guid DatabaseGroupId { get; set; }
        public Guid AvailabilityGroupId { get; set; }
        public Guid ReplicaId { get; set; }
        public string DatabaseName { get; set; }
        /// <summary>
        /// These alert levels are stored apart from RecoveryQueue and LogSendQueue, and no code
        /// here derives one from the other, so the caller must set both.
        /// </summary>
        public AlertSeverity RecoveryQueueAlert { get; set; }
        public AlertSeverity LogSendQueueAlert { get; set; }

        private DatabaseSynchronizationState m_synchronizationState;
        public DatabaseSynchronizationState SynchronizationState
        {
            get => m_synchronizationState;
            // Each notifying setter follows this pattern: store first, then Notify. There is no
            // equality check, so assigning the same value again still calls Notify. Passing a
            // lambda instead of a string keeps the argument tied to the property if it is renamed.
            set
            {
                m_synchronizationState = value;
                Notify(() => SynchronizationState);
            }
        }

        private DatabaseSynchronizationHealth m_synchronizationHealth;
        public DatabaseSynchronizationHealth SynchronizationHealth
        {
            get => m_synchronizationHealth;
            set
            {
                m_synchronizationHealth = value;
                Notify(() => SynchronizationHealth);
            }
        }

        private DatabaseStatus m_state;
        public DatabaseStatus State
        {
            get => m_state;
            set
            {
                m_state = value;
                Notify(() => State);
            }
        }

        /// <summary>
        /// Suspended and SuspendedReason are set independently, so clearing Suspended leaves the
        /// old reason in place until it is assigned.
        /// </summary>
        private bool m_suspended;
        public bool Suspended
        {
            get => m_suspended;
            set
            {
                m_suspended = value;
                Notify(() => Suspended);
            }
        }

        private string m_suspendedReason;
        public string SuspendedReason
        {
            get => m_suspendedReason;
            set
            {
                m_suspendedReason = value;
                Notify(() => SuspendedReason);
            }
        }

        /// <summary>
        /// A nullable queue size lets "no reading" stay separate from a real value of 0.
        /// </summary>
        private double? m_recoveryQueue;
        public double? RecoveryQueue
        {
            get => m_recoveryQueue;
            set
            {
                m_recoveryQueue = value;
                Notify(() => RecoveryQueue);
            }
        }

        private double? m_logSendQueue;
        public double? LogSendQueue
        {
            get => m_logSendQueue;
            set
            {
                m_logSendQueue = value;
                Notify(() => LogSendQueue);
            }
        }

        /// <summary>
        /// These timestamps are nullable, so a missing time stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? m_lastSentTime;
        public DateTime? LastSentTime
        {
            get => m_lastSentTime;
            set
            {
                m_lastSentTime = value;
                Notify(() => LastSentTime);
            }
        }

        private DateTime? m_lastReceivedTime;
        public DateTime? LastReceivedTime
        {
            get => m_lastReceivedTime;
            set
            {
                m_lastReceivedTime = value;
                Notify(() => LastReceivedTime);
            }
        }

        private DateTime? m_lastHardenedTime;
        public DateTime? LastHardenedTime
        {
            get => m_lastHardenedTime;
            set
            {
                m_lastHardenedTime = value;
                Notify(() => LastHardenedTime);
            }
        }

        private DateTime? m_lastRedoneTime;
        public DateTime? LastRedoneTime
        {
            get => m_lastRedoneTime;
            set
            {
                m_lastRedoneTime = value;
                Notify(() => LastRedoneTime);
            }
        }
    }
}
