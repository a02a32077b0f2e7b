/*
 * Runs a 5-second alert timer that calls PerformRegularAlertingTasks, and keeps the configured
 * alert monitors sorted into data and system lists. It holds the alert ids currently holding
 * auditing stopped on this instance. Disk-space and SQL connectivity checks report only when a
 * monitor's condition changes, keeping that state on the monitor instance itself. Configuration
 * updates replace changed monitors, keep unchanged ones so their toggle state survives, and resume
 * auditing once no enabled blocker remains. Stopping the actor clears every toggle and halts the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using Timer = System.Timers.Timer;

namespace SelsaRen.Comply.Processor.Core
{
    public abstract class AlertsActor<T> : WorkerActor<T>
        where T : ManagerActor
    {
        /// <summary>
        /// Created in the constructor but started only in Started, so no beat fires before the
        /// actor is running.
        /// </summary>
        private readonly Timer m_timer;
        private IEnumerable<AlertsMonitor> m_alerts;
        /// <summary>
        /// 0 means no alerting pass is running and 1 means one is; only changed through Interlocked
        /// in TimerBeat.
        /// </summary>
        private int m_threadSemaphore;
        /// <summary>
        /// Maps a SQL connectivity monitor's Id to the UTC time of the first failed check in the
        /// current outage; the entry is removed as soon as a check connects again.
        /// </summary>
        private readonly Dictionary<Guid, DateTime> m_sqlOutageStarts = new Dictionary<Guid, DateTime>();

        public abstract bool AuditingIsRunningOnThisInstance { get; }
        public abstract Task PerformRegularAlertingTasks();
        public abstract void ResumeAuditingProcess();
        public abstract void StopAuditingProcess();

        public AlertsActor(T managerActor)
            : base(managerActor)
        {
            // Goes through the Alerts setter, so the cached data and system lists are built from
            // this empty list too.
            Alerts = new List<AlertsMonitor>();
            CachedSystemAlerts = new List<SystemMonitor>();
            CachedDataAlerts = new List<AuditEventMonitor>();
            AlertsThatStoppedThisInstance = new HashSet<Guid>();

            m_timer = new Timer(TIMER_INTERVAL);
            m_timer.Elapsed += TimerBeat;
        }

        public IEnumerable<AlertsMonitor> Alerts
        {
            get { return m_alerts; }
            set
            {
                m_alerts = value;
                // Every assignment of Alerts rebuilds both cached lists, so they stay in step with
                // m_alerts.
                CacheAlerts(value);
            }
        }

        private void CacheAlerts(IEnumerable<AlertsMonitor> value)
        {
            var dataAlerts = new List<AuditEventMonitor>();
            var systemAlerts = new List<SystemMonitor>();

            foreach (var data in value)
            {
                // A monitor that is an AuditEventMonitor goes only to the data list, even if it is
                // also a SystemMonitor; monitors of neither type appear in no cached list.
                var dataMonitor = data as AuditEventMonitor;
                if (dataMonitor != null)
                {
                    dataAlerts.Add(dataMonitor);
                    continue;
                }

                var systemMonitor = data as SystemMonitor;
                if (systemMonitor != null)
                {
                    systemAlerts.Add(systemMonitor);
                    continue;
                }
            }

            // Both lists are replaced rather than modified, so a caller still enumerating the
            // previous cached list is not affected.
            CachedDataAlerts = dataAlerts;
            CachedSystemAlerts = systemAlerts;
        }

        /// <summary>
        /// Used whenever something stops this processor actor, for example - low disk/database space)
        /// </summary>
        public HashSet<Guid> AlertsThatStoppedThisInstance { get; set; }
        public IEnumerable<AuditEventMonitor> CachedDataAlerts { get; private set; }
        public IEnumerable<SystemMonitor> CachedSystemAlerts { get; private set; }

        protected string OldSerializedAlerts { get; set; }

        public Task UpdateAlertingConfiguration(AlertingConfiguration newAlertingConfig)
        {
            // Invoke without force runs the body inline when called on the message pump thread;
            // from any other thread it is queued and runs there, so alert state is changed on the
            // pump thread.
            return Invoke(() =>
                {
                    
                    // Compares the serialized form of the whole configuration; any change makes it
                    // rebuild the list.
                    if (newAlertingConfig.SerializedAlerts == OldSerializedAlerts)
                    {
                        return; // Alerts have not changed, no need to execute anything else;
                    }

                    var newAlertList = newAlertingConfig.Alerts.ToList();

                    // Unchanged monitors keep their old instances, so IsTooggled and similar
                    // runtime state on them is not lost.
                    Alerts = UpdateAlerts(newAlertList, Alerts);
                    OldSerializedAlerts = newAlertingConfig.SerializedAlerts;
                    
                    var alertList = Alerts.ToList();
                    // With no alerts configured at all, nothing can be holding auditing stopped,
                    // so it is resumed right away.
                    if (!AuditingIsRunningOnThisInstance && !alertList.Any())
                        ResumeAuditingProcess();

                    // Runs after the list is replaced, so blockers are checked against the new
                    // configuration.
                    CheckBlockers(alertList);
                },false);
        }

        /// <summary>
        /// Some alerts which are canceable (ie restart process when they go back to normal) could have prevented processor to arrive to point where it checks if there is no stopping alert anymore.
        /// Example: disk space alert is supposed to stop this processor when the space is low, but what happens if we remove the alert from alerting config instead of resuming it to normal state?
        /// </summary>
        /// <param name="alertList"></param>
        private void CheckBlockers(List<AlertsMonitor> alertList )
        {
            // Only matters while auditing is stopped and at least one alert id is recorded as the
            // cause.
            if (!AuditingIsRunningOnThisInstance && AlertsThatStoppedThisInstance.Count > 0)
            {
                var newSetOfBlockers = new HashSet<Guid>();
                foreach (var blocker in AlertsThatStoppedThisInstance)
                {
                    // Example: blockers {A, B}, where A was deleted and B is now disabled; neither
                    // is kept, the new set is empty and auditing resumes.
                    var alert = alertList.FirstOrDefault(a => a.Id == blocker);
                    if (alert == null) continue; // deleted alert.
                    if (alert.Enabled)
                        newSetOfBlockers.Add(blocker);
                }
                AlertsThatStoppedThisInstance = newSetOfBlockers;

                if (AlertsThatStoppedThisInstance.Count == 0)
                {
                    ResumeAuditingProcess();
                }
            }
        }

        /// <summary>
        /// Stores the drive letter and the measured free space on the monitor, then returns true
        /// when free space is strictly below the minimum. A value exactly equal to MinimumSpace
        /// counts as enough.
        /// </summary>
        internal bool IsDiskSpaceUnderMinimum(string driveLetter, DiskSpaceMonitor lowDiskSpaceMonitor)
        {
            try
            {
                AlertsLogger.Debug("Checking disk space...");

                // Assigned before the null check, so the monitor records a null drive letter too.
                lowDiskSpaceMonitor.DriveLetter = driveLetter;
                if (driveLetter == null)
                {
                    throw new InvalidOperationException("Could not determine the drive letter this processor instance is using");
                }

                var dinfo = new System.IO.DriveInfo(driveLetter);
                // Converts the free space into the monitor's own unit so it compares against
                // MinimumSpace in the same unit.
                var freespace = FileSystemHelper.BytesToUnit(dinfo.AvailableFreeSpace, lowDiskSpaceMonitor.Unit);
                lowDiskSpaceMonitor.AvailableSpace = freespace;
                lowDiskSpaceMonitor.DriveLetter = driveLetter;


                return freespace < lowDiskSpaceMonitor.MinimumSpace;
            }
            catch (Exception e)
            {
                LogHelper.Log(e);
                // The exception is logged and rethrown, so CheckDiskSpace does not return a report
                // when the check fails.
                throw;
            }
        }

        /// <summary>
        /// As the disk space check, edge-triggered: one report once the server has been out of reach for the alert's tolerated outage, one when it can be reached again.
        /// </summary>
        protected List<AlertReport> CheckSqlConnectivity(SqlConnectivityMonitor sqlConnectivityMonitor, string connectionString)
        {
            // Each call makes a fresh status object and refreshes it, so connectivity is probed
            // anew on every check.
            var sqlServerStatus = new SqlServerStatus(connectionString);
            sqlServerStatus.Refresh();
            // The outage start is recorded only at the first failure, so later failures keep the
            // original time.
            if (sqlServerStatus.IsConnectable)
                m_sqlOutageStarts.Remove(sqlConnectivityMonitor.Id);
            else if (!m_sqlOutageStarts.ContainsKey(sqlConnectivityMonitor.Id))
                m_sqlOutageStarts[sqlConnectivityMonitor.Id] = DateTime.UtcNow;
            // Nothing is reported when the monitor's own condition rejects the current state, or
            // while the server is down for less than the tolerance. Example: with a 30 s tolerance
            // and beats every 5 s, failures at 0 s through 25 s return empty lists; the check at
            // 30 s may report.
            if (!sqlConnectivityMonitor.CheckAlertSpecificCondition(sqlServerStatus.IsConnectable)
                || !sqlServerStatus.IsConnectable && DateTime.UtcNow - m_sqlOutageStarts[sqlConnectivityMonitor.Id] < sqlConnectivityMonitor.ToleranceTimeSpan)
            {
                return new List<AlertReport>();
            }

            AlertsLogger.Debug("SQL Server connectivity changed: {0}.", sqlServerStatus.IsConnectable);
            var reports = sqlConnectivityMonitor.PrepareReports(sqlServerStatus.IsConnectable);
            // Flipping the toggle after reporting records that the current state has been
            // reported.
            sqlConnectivityMonitor.IsTooggled = !sqlConnectivityMonitor.IsTooggled;
            return reports;
        }

        protected AlertReport CheckDiskSpace(DiskSpaceMonitor lowDiskSpaceMonitor, string path)
        {
            // The path root is used as the drive to check, so the data path decides which drive is
            // measured.
            var driveLetter = System.IO.Path.GetPathRoot(path);
            AlertReport report = null;
            // IsTooggled false means no low-space report is outstanding, so only a drop below the
            // minimum produces a report; once set, only recovery does.
            if (!lowDiskSpaceMonitor.IsTooggled)
            {
                if (IsDiskSpaceUnderMinimum(driveLetter, lowDiskSpaceMonitor))
                {
                    AlertsLogger.Debug("Low disk space detected.");
                    report = new DiskSpaceReport(lowDiskSpaceMonitor, false);
                    lowDiskSpaceMonitor.IsTooggled = true;

                    if (lowDiskSpaceMonitor.ShouldStopAuditingOnLowSpace)
                    {
                        // Queued or run inline through Invoke by the same thread rule as any other
                        // call; the blocker id is then recorded so a later recovery or config
                        // change can resume auditing.
                        Invoke(StopAuditingProcess);
                        AlertsThatStoppedThisInstance.Add(lowDiskSpaceMonitor.Id);
                    }
                }
            }
            else
            {
                if (!IsDiskSpaceUnderMinimum(driveLetter, lowDiskSpaceMonitor))
                {
                    AlertsLogger.Debug("Detected enough disk space is available again.");
                    report = new DiskSpaceReport(lowDiskSpaceMonitor, true);
                    lowDiskSpaceMonitor.IsTooggled = false;

                    // Resumes only when no other alert remains in AlertsThatStoppedThisInstance.
                    AlertsThatStoppedThisInstance.Remove(lowDiskSpaceMonitor.Id);

                    // Auditing resumes only when no other blocker is left, so a second stopping
                    // alert keeps it stopped.
                    if (AlertsThatStoppedThisInstance.Count == 0)
                        Invoke(ResumeAuditingProcess);
                }
            }
            // Null when the disk state did not change since the last report.
            return report;
        }

        protected override void Started()
        {
            m_timer.Start();
            base.Started();
        }

        protected override void Stopped()
        {
            // after processor goes offline we should reset this.
            foreach (var a in Alerts)
            {
                // Clears the toggle on every toggleable monitor, so the first check after a
                // restart reports low space again even if it was reported before.
                var tgAlert = a as IToggleableMonitor;
                if (tgAlert != null)
                    tgAlert.IsTooggled = false;
            }

            m_timer.Stop();
            base.Stopped();
        }


        /// <summary>
        /// Runs on a System.Timers thread pool thread, not on the actor's message pump.
        /// </summary>
        private void TimerBeat(object sender, EventArgs e)
        {
            // Only single thread allowed for this particular work
            // If one iteration takes more time than the TIMER_INTERVAL, the next beat is skipped.
            if (Interlocked.CompareExchange(ref m_threadSemaphore, 1, 0) == 0)
            {
                // The flag is cleared as soon as this call returns its Task, so only the part of
                // the work done before that return is kept from overlapping the next beat.
                PerformRegularAlertingTasks();
                Interlocked.Exchange(ref m_threadSemaphore, 0);
            }
        }



        /// <summary>
        /// Merges the new alerts with the old ones, keeping the old instances of unchanged alerts.
        /// </summary>
        /// <param name="newAlerts">Contract.</param>
        /// <param name="oldAlerts">List</param>
        /// <returns></returns>
        private IEnumerable<AlertsMonitor> UpdateAlerts(IEnumerable<AlertsMonitor> newAlerts, IEnumerable<AlertsMonitor> oldAlerts)
        {
            List<AlertsMonitor> newAlertList = newAlerts.ToList();
            List<AlertsMonitor> oldAlertList = oldAlerts.ToList();
            var updatedList = GetUpdatedAlertList(newAlertList, oldAlertList);
            return updatedList;
        }

        /// <summary>
        /// Walks the new list in order, so the result follows the new configuration's order and old
        /// alerts missing from it are dropped. Each new alert gets this instance's id, even one
        /// that is then discarded for its unchanged old copy.
        /// </summary>
        private List<AlertsMonitor> GetUpdatedAlertList(IEnumerable<AlertsMonitor> newAlertList, List<AlertsMonitor> oldAlertList)
        {
            var updatedList = new List<AlertsMonitor>();
            foreach (var newAlert in newAlertList)
            {
                newAlert.InstanceId = ManagerActor.Data.Instance;
                var alert = oldAlertList.FirstOrDefault(a => a.Id == newAlert.Id);
                if (alert == null)
                {
                    // Does not exist in old collection
                    updatedList.Add(newAlert);
                }
                else
                {
                    // A match is by Id; any difference in DateModified counts as a change and the
                    // new object replaces the old one with its state.
                    if (alert.DateModified != newAlert.DateModified)
                    {
                        // Has been modified
                        updatedList.Add(newAlert);
                    }
                    else
                    {
                        // Unchanged, keep the reference from the old list.
                        updatedList.Add(alert);
                    }
                }
            }
            return updatedList;
        }

        private const int TIMER_INTERVAL = 5 * 1000; // 5s;
    }
}
