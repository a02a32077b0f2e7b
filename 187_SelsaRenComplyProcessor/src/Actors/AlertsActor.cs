/*
 * Base for actors that keep a list of alert monitors and do periodic alert work. Setting Alerts
 * also splits the list into audit-event and system caches, so readers use those caches without
 * re-filtering. An UpdateAlertsOnThisInstanceMessage merges incoming monitors with the current
 * ones. A timer, started and stopped by the actor lifecycle messages, enqueues a
 * PerformRegularAlertingTasksMessage every five seconds. CheckDiskSpace switches a disk-space
 * monitor between low and recovered states and can ask a non-central instance to stop or resume.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Common.Logging;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Actors
{
    internal abstract class AlertsActor : ManagedActor, IVisitor<UpdateAlertsOnThisInstanceMessage>
    {
        /// <summary>
        /// Timer period in milliseconds, so one beat every 5 seconds.
        /// </summary>
        private const int TIMER_INTERVAL = 5 * 1000;
        private readonly System.Timers.Timer m_timer;
        private IEnumerable<AlertsMonitor> m_alerts;
        /// <summary>
        /// 0 when free and 1 while a timer beat is enqueuing, changed only through Interlocked.
        /// </summary>
        private int m_threadSemaphore;
        internal AlertsActor(ActorType type, ActorCategory category, ComplyProcessor processor, Configuration config)
            : base(processor, type, category, config)
        {
            // Goes through the setter so the two cached lists start empty rather than null; the
            // timer is only created here and does not run until a StartActorMessage arrives.
            Alerts = new List<AlertsMonitor>();
            m_timer = new System.Timers.Timer(TIMER_INTERVAL);
            m_timer.Elapsed += TimerBeat;
        }

        public IEnumerable<AlertsMonitor> Alerts
        {
            get { return m_alerts; }
            internal set
            {
                m_alerts = value;
                var cachedDataAlerts = new List<AuditEventMonitor>();
                var cachedSystemAlerts = new List<SystemMonitor>();
                // Monitors that are neither AuditEventMonitor nor SystemMonitor stay in Alerts but
                // appear in neither cache.
                foreach (AlertsMonitor alert in value)
                {
                    var alertDetails = alert as AuditEventMonitor;
                    if (alertDetails != null)
                        cachedDataAlerts.Add(alertDetails);
                    else
                    {
                        var systemAlertDetails = alert as SystemMonitor;
                        if (systemAlertDetails != null)
                            cachedSystemAlerts.Add(systemAlertDetails);
                    }
                }

                CachedDataAlerts = cachedDataAlerts;
                CachedSystemAlerts = cachedSystemAlerts;
            }
        }

        public IEnumerable<AuditEventMonitor> CachedDataAlerts { get; private set; }
        public IEnumerable<SystemMonitor> CachedSystemAlerts { get; private set; }

        /// <summary>
        /// The result follows newAlerts alone, so monitors missing from it are dropped. For an Id
        /// found in oldAlerts with an equal DateModified, the existing object is kept with whatever
        /// state it carries. A new Id or a changed DateModified takes the incoming object.
        /// </summary>
        private IEnumerable<AlertsMonitor> UpdateAlerts(IEnumerable<AlertsMonitor> newAlerts, IEnumerable<AlertsMonitor> oldAlerts)
        {
            var updatedAlerts = new List<AlertsMonitor>();
            var newAlertsList = newAlerts.ToList();
            var oldAlertsList = oldAlerts.ToList();
            foreach (AlertsMonitor newAlert in newAlertsList)
            {
                AlertsMonitor matchingAlert = oldAlertsList.FirstOrDefault(a => a.Id == newAlert.Id);
                if (matchingAlert == null)
                    updatedAlerts.Add(newAlert);
                else if (matchingAlert.DateModified != newAlert.DateModified)
                    updatedAlerts.Add(newAlert);
                else
                    updatedAlerts.Add(matchingAlert);
            }
            return updatedAlerts;
        }

        public void Visit(UpdateAlertsOnThisInstanceMessage visited)
        {
            // The thread check runs before the list and both caches are replaced.
            VerifyIsActorThread();
            Alerts = UpdateAlerts(visited.NewAlerts, Alerts);
        }

        /// <summary>
        /// Writes the drive and its free space, converted to the monitor's unit, back onto the
        /// monitor, then compares. For example, MinimumSpace 10 and 8 units free returns true. A
        /// null drive letter or a DriveInfo failure is logged and rethrown to the caller.
        /// </summary>
        internal bool IsDiskSpaceUnderMinimum(string driveLetter,DiskSpaceMonitor lowDiskSpaceMonitor)
        {
            try
            {
                lowDiskSpaceMonitor.DriveLetter = driveLetter;
                if (driveLetter == null)
                    throw new InvalidOperationException("Could not determine the drive letter this processor instance is using");
                DriveInfo driveInfo = new DriveInfo(driveLetter);
                long freeSpace = FileSystemHelper.BytesToUnit(driveInfo.AvailableFreeSpace, lowDiskSpaceMonitor.Unit);
                lowDiskSpaceMonitor.AvailableSpace = freeSpace;
                lowDiskSpaceMonitor.DriveLetter = driveLetter;
                return freeSpace < lowDiskSpaceMonitor.MinimumSpace;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Reports only on a state change, and returns null otherwise. If the monitor is not
        /// toggled and space is low, it reports, sets IsTooggled and, on a non-central instance
        /// whose monitor asks for it, sends CommStartStopComply with true. If it is toggled and
        /// space has recovered, it reports, clears the flag and, on a non-central instance, sends
        /// false. Repeated low readings while toggled return null.
        /// </summary>
        internal AlertReport CheckDiskSpace(DiskSpaceMonitor lowDiskSpaceMonitor)
        {
            // The root of the received-packages path, such as C:\ for C:\Packages, names the drive
            // that is measured.
            string driveLetter = Path.GetPathRoot(CurrentConfiguration.ReceivedPackagesPath);
            AlertReport report = null;
            if (!lowDiskSpaceMonitor.IsTooggled)
            {
                if (IsDiskSpaceUnderMinimum(driveLetter, lowDiskSpaceMonitor))
                {
                    report = new DiskSpaceReport(lowDiskSpaceMonitor, false);
                    lowDiskSpaceMonitor.IsTooggled = true;
                    if (!InstanceId.IsCentral && lowDiskSpaceMonitor.ShouldStopAuditingOnLowSpace)
                    {
                        // Waits up to 30000 ms for the central side.
                        Parent.Client.SendMessage<CommStartStopComply>(new CommStartStopComply(InstanceId, true), 30000);
                    }
                }
            }
            else if (!IsDiskSpaceUnderMinimum(driveLetter, lowDiskSpaceMonitor))
            {
                report = new DiskSpaceReport(lowDiskSpaceMonitor, true);
                lowDiskSpaceMonitor.IsTooggled = false;
                if (!InstanceId.IsCentral)
                {
                    Parent.Client.SendMessage<CommStartStopComply>(new CommStartStopComply(InstanceId, false), 30000);
                }
            }
            return report;
        }

        protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
        {
        }

        protected override void ExceptionMessageReceived(ExceptionMessage message)
        {
        }

        protected override void StartActorMessageReceived(StartActorMessage message)
        {
            m_timer.Start();
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
        {
            m_timer.Stop();
        }

        private void TimerBeat(object sender, EventArgs e)
        {
            // A beat that fires while another beat still holds the flag is skipped rather than
            // queued twice.
            if (Interlocked.CompareExchange(ref m_threadSemaphore, 1, 0) == 0)
            {
                EnqueueMessage(new PerformRegularAlertingTasksMessage(Type, Type));
                // Released right after enqueuing, so the guard covers only the enqueue and not the
                // alerting work itself.
                Interlocked.Exchange(ref m_threadSemaphore, 0);
            }
        }
    }
}
