/*
 * Gathers alert reports on a distributed processing instance and forwards them to the central
 * server. Data alerts are checked against batches of audit events. System alerts (disk space, SQL
 * connectivity and custom SQL scripts) are checked when the 30-second system timer fires. Both
 * kinds of check add reports to the shared PendingAlertReports list. PerformRegularAlertingTasks
 * runs the system check and then sends any pending reports, which are cleared only after central
 * answers with success. Configuration changes reload the alerting settings through an event
 * subscription that Started and Stopped keep in step.
 */
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Messages;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor.Distributed
{
    public sealed class AlertsDistributedActor : AlertsActor<DistributedMangerActor>
    {
        public AlertsDistributedActor(DistributedMangerActor managerActor)
            : base(managerActor)
        {
            //Check for disk sizes etc every 30 seconds
            m_systemCheckTimer = new AlertTimer(DateTimeOffset.Now, TimeSpan.FromSeconds(30));

            //max swarm of 60 reports per minute
            m_totalReportsThrottle = new Throttle(60, TimeSpan.FromMinutes(1));
            // Reports wait here until a send to central succeeds, so a failed send keeps them for
            // the next attempt.
            PendingAlertReports = new List<AlertReport>();

            // Started removes this handler and adds it again, so the subscription made here is not
            // doubled when the actor starts.
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
        }

        public override bool AuditingIsRunningOnThisInstance
        {
            get
            {
                // Auditing counts as running here exactly when this manager's trace actor reports
                // that it is running.
                return ManagerActor.TraceManagerActor.IsRunning;
            }
        }

        public List<AlertReport> PendingAlertReports { get; set; }

        private readonly AlertTimer m_systemCheckTimer;
        private readonly Throttle m_totalReportsThrottle;

        public Task CheckDataAlerts(IEnumerable<AuditEvent> auditEvents)
        {
            return Invoke(() =>
            {
                // The events are materialized once because every enabled monitor enumerates the
                // whole batch again.
                var events = auditEvents.ToList();

                AlertsLogger.Debug("Checking data alerts on distributed instance.");

                if (ManagerActor.Configuration.IsStopped)
                    return;

                try
                {
                    foreach (var monitor in CachedDataAlerts)
                    {
                        if (monitor.Enabled)
                        {
                            var monitorThrottle = monitor.Throttle;

                            // A busy monitor's own throttle skips it only when its report options
                            // ask for throttled reports.
                            if (monitor.ReportOptions.ThrottleReports && monitorThrottle.ShouldSlowDown)
                                continue;

                            foreach (var auditEvent in events)
                            {
                                // Each matching event gives its own report, so one monitor can add
                                // several reports from a single batch.
                                if (monitor.CheckCondition(auditEvent))
                                {
                                    // When the shared throttle (60 reports per minute) says to
                                    // slow down, this return ends the whole check, skipping all
                                    // remaining events and monitors.
                                    if (m_totalReportsThrottle.ShouldSlowDown)
                                        return;

                                    // Activity is registered on the monitor's throttle even when
                                    // ThrottleReports is off, so turning it on later sees the
                                    // recent count.
                                    monitorThrottle.RegisterActivity();

                                    var report = new AuditEventReport(monitor);

                                    AlertsLogger.Debug("Adding report for monitor {0}", monitor.Name);
                                    PendingAlertReports.Add(report);

                                    m_totalReportsThrottle.RegisterActivity();
                                }
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure part-way through is only logged, and reports added before it stay
                    // pending.
                    AlertsLogger.Exception(e);
                }

            });
        }

        public Task CheckSystemAlerts()
        {
            return Invoke(() =>
            {
                if (ManagerActor.Configuration.IsStopped)
                    return;

                try
                {
                    foreach (var monitor in CachedSystemAlerts)
                    {
                        // Each system monitor is gated twice: by the actor's 30-second timer in
                        // PerformRegularAlertingTasks and by its own timer here.
                        if (monitor.Enabled && monitor.Timer.ShouldTrigger)
                        {
                            var diskSpaceMonitor = monitor as DiskSpaceMonitor;

                            if (diskSpaceMonitor != null)
                            {
                                // A null result means the disk check produced nothing to report.
                                AlertReport report = CheckDiskSpace(diskSpaceMonitor, ManagerActor.Data.Folder);
                                if (report != null)
                                {
                                    PendingAlertReports.Add(report);
                                    m_totalReportsThrottle.RegisterActivity();
                                }
                            }

                            var sqlConnectivityMonitor = monitor as SqlConnectivityMonitor;
                            if (sqlConnectivityMonitor != null)
                            {
                                // Connectivity reports are added without registering activity on
                                // the shared throttle, unlike disk space reports.
                                PendingAlertReports.AddRange(CheckSqlConnectivity(sqlConnectivityMonitor, ManagerActor.AuditingConnectionString));
                            }

                            // A script that failed is reported once and then left alone until the processor restarts.
                            var customSqlMonitor = monitor as CustomSqlAlertMonitor;
                            if (customSqlMonitor != null && !customSqlMonitor.IsTooggled)
                            {
                                CheckCustomSqlAlert(customSqlMonitor);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    AlertsLogger.Exception(e);
                }

            });
        }

        /// <summary>
        /// Runs the alert's script on this instance's server; each row at or above its limit gives a report, and a script
        /// that fails gives its error report.
        /// </summary>
        private void CheckCustomSqlAlert(CustomSqlAlertMonitor customAlert)
        {
            using (var conn = new SqlConnection(ManagerActor.AuditingConnectionString))
            {
                try
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        // The timeout is in seconds, so a custom script may run for up to 200
                        // seconds.
                        comm.CommandTimeout = 200;
                        comm.CommandText = customAlert.CustomSql;
                        using (var reader = comm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The condition is checked row by row, and the reports are built
                                // from the row the reader is currently on.
                                if (customAlert.CheckAlertSpecificCondition(reader))
                                {
                                    PendingAlertReports.AddRange(customAlert.PrepareReports(reader));
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    AlertsLogger.Exception(exc);
                    // The error text is kept on the monitor, and the exception itself becomes the
                    // source of the error reports.
                    customAlert.ScriptErrorMessage = exc.Message;
                    PendingAlertReports.AddRange(customAlert.PrepareReports(exc));
                    // Setting this flag makes CheckSystemAlerts skip the monitor from now on.
                    customAlert.IsTooggled = true;
                }
            }
        }

        public override Task PerformRegularAlertingTasks()
        {
            return Invoke(() =>
            {
                // The task returned by CheckSystemAlerts is not awaited here.
                if (m_systemCheckTimer.ShouldTrigger)
                    CheckSystemAlerts();

                // SendAlertReports checks the count again itself, so this test only avoids queuing
                // an empty send.
                if (PendingAlertReports.Count > 0)
                    SendAlertReports();
            });
        }


        /// <summary>
        /// Sends a stop request (flag true) to central on a separate task with a 30000 timeout and
        /// awaits the result. A failed result is only logged.
        /// </summary>
        public async override void StopAuditingProcess()
        {
            AlertsLogger.Debug("Requesting from central to stop collecting on {0}.", ManagerActor.Data.Instance);

            var result = await Task.Factory.StartNew(() => ManagerActor.CommunicationManager.SendMessage(new CommStartStopComply(ManagerActor.Data.Instance, true), 30000));

            if (!result.Success)
            {
                AlertsLogger.Debug("Could not successfully stop collecting via central, trying manually.");
            }

        }

        public override void ResumeAuditingProcess()
        {
            AlertsLogger.Debug("Requesting from central to resume collecting on {0}.", ManagerActor.Data.Instance);
            
            // A resume request (flag false) is sent the same way, but the task is neither awaited
            // nor checked.
            var task = Task.Factory.StartNew(
                () => ManagerActor.CommunicationManager.SendMessage(new CommStartStopComply(ManagerActor.Data.Instance, false), 30000));
        }

        public Task SendAlertReports()
        {
            return Invoke(() =>
            {
                try
                {
                    if (PendingAlertReports.Count == 0)
                        return;

                    AlertsLogger.Debug("Sending reports to central. Reports count: {0}.", PendingAlertReports.Count);
                    // The whole pending list is serialized into one message, so all reports go in
                    // a single send.
                    var comm = new CommAlertsSendTriggeredToCentral(
                                    AlertingWrapperForWCF.SerializeToString(PendingAlertReports));

                    var result = ManagerActor.CommunicationManager.SendMessage(comm, 30000);

                    if (result.Success)
                    {
                        AlertsLogger.Debug("Send to central was success. Clearing reports.", PendingAlertReports.Count);
                        // The list is cleared only on success, so after a failure or an exception
                        // the same reports are sent again with any later ones.
                        PendingAlertReports.Clear();
                    }
                    else
                    {
                        AlertsLogger.Warning("Central did not respond with success message.");
                    }
                }
                catch (Exception e)
                {
                    AlertsLogger.Exception(e);
                }
            });
        }

     
        protected override void Started()
        {
            AlertsLogger.Debug("Distributed alerts actor was started.");
            
            // Removing the handler before adding it keeps exactly one subscription, even across
            // repeated starts.
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;

            base.Started();
        }

        protected override void Stopped()
        {
            AlertsLogger.Debug("Distributed alerts actor was stopped.");

            // Once stopped, configuration changes no longer reach this actor.
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            
            base.Stopped();
        }

        private async void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // As an async void handler, a failure while updating is not passed back to the code
            // that raised the event. The debug line is written only after the update has finished.
            await UpdateAlertingConfiguration(ManagerActor.Configuration.AlertingConfiguration);

            AlertsLogger.Debug("Configuration changed on distributed alerts actor");
        }

    }
}
