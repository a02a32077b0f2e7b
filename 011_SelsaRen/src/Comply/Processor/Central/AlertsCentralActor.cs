/*
 * Runs the central instance's periodic alert work and turns monitor results into alert reports.
 * PerformRegularAlertingTasks is polled and uses a set of interval timers to refresh disk and SQL
 * Server status, evaluate the cached system alerts, send individual e-mail and collect statuses.
 * When a monitor's condition check returns true, the code raises or clears a status problem, may
 * block or unblock package loading, and hands the monitor's reports to ProcessAlertReports.
 * ProcessAlertReports stores the reports in the central repository database and then routes them
 * to e-mail, the GUI and the Windows Event Log according to their notification flags. Each channel
 * clears its flag once it has handled a report. Configuration changes reach the actor through the
 * manager's ConfigurationChanged event.
 */
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Core.Common;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.SystemStatus;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Encapsulates functionality related to perfroming regular alert tasks for the central instance.
    /// </summary>
    public sealed class AlertsCentralActor : AlertsActor<CentralManagerActor>
    {
        /// <summary>
        /// Each timer gates one task in PerformRegularAlertingTasks. The timers are created once in
        /// the constructor and then polled through ShouldTrigger.
        /// </summary>
        private readonly AlertTimer m_checkDiskSpaceTimer;
        private readonly AlertTimer m_checkSqlConnectivityTimer;
        private readonly AlertTimer m_collectStatusesTimer;
        private readonly AlertTimer m_sendAggregateEmailTimer;
        private readonly AlertTimer m_sendIndividualEmailTimer;
        private readonly AlertTimer m_systemAlertsCheckTimer;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertsCentralActor"/> class.
        /// </summary>
        public AlertsCentralActor(CentralManagerActor centralManagerActor)
            : base(centralManagerActor)
        {
            // The first argument sets when a timer starts, and the other two set its interval. For
            // example, status collection starts 10 seconds after construction with a 30-second
            // interval, and the aggregate e-mail timer starts 2 minutes in with a 3-minute
            // interval.
            m_checkDiskSpaceTimer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Minutes);
            m_checkSqlConnectivityTimer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Minutes);
            m_collectStatusesTimer = new AlertTimer(DateTimeOffset.Now.AddSeconds(10), 30, TimeUnit.Seconds);
            m_sendAggregateEmailTimer = new AlertTimer(DateTimeOffset.Now.AddMinutes(2), 3, TimeUnit.Minutes);
            m_sendIndividualEmailTimer = new AlertTimer(DateTimeOffset.Now, 5, TimeUnit.Seconds);
            m_systemAlertsCheckTimer = new AlertTimer(DateTimeOffset.Now, 15, TimeUnit.Seconds);

            // The handler is also attached in Started, which removes it before adding it again, so
            // the handler stays attached only once.
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
        }

        /// <summary>
        /// Gets a value indicating whether auditing is running on this instance.
        /// </summary>
        public override bool AuditingIsRunningOnThisInstance
        {
            // Auditing counts as running here exactly when the manager's package loading actor
            // reports that it is running.
            get { return ManagerActor.PackageLoadingActor.IsRunning; }
        }

        /// <summary>
        /// Performs regular central alert tasks.
        /// </summary>
        public override Task PerformRegularAlertingTasks()
        {
            // Each timer is checked on its own in a single pass, so several tasks can fire in the
            // same call. The disk refresh and SQL Server refresh are started without being
            // awaited, so the pass does not wait for them to finish.
            return Invoke(() =>
            {
                if (m_checkDiskSpaceTimer.ShouldTrigger)
                {
                    ManagerActor.AlertsCentralStatusActor.ForceRefreshDiskStatus();
                }

                if (m_checkSqlConnectivityTimer.ShouldTrigger)
                {
                    ManagerActor.AlertsCentralStatusActor.ForceRefreshSqlServerConnectivityStatus();
                }

                if (m_systemAlertsCheckTimer.ShouldTrigger)
                {
                    // The returned task is not awaited, so the rest of this pass carries on while
                    // the alert check runs.
                    CheckSystemAlerts();
                }

                if (m_sendIndividualEmailTimer.ShouldTrigger)
                {
                    ManagerActor.AlertsMailActor.SendIndividualEmail();
                }

                if (m_sendAggregateEmailTimer.ShouldTrigger)
                {
                }

                if (m_collectStatusesTimer.ShouldTrigger)
                {
                    ManagerActor.AlertsCentralStatusActor.CollectStatuses();
                }
            });
        }

        /// <summary>
        /// Checks the central actor related alerts.
        /// </summary>
        public Task CheckSystemAlerts()
        {
            // The whole pass runs inside one try block. An exception from any alert is logged and
            // ends the pass, so the alerts after it wait for the next call.
            return Invoke(async () =>
            {
                try
                {
                    //Refresh the status(-es) to be appended to the alert reports.
                    //Since we currently do not have any method of correlating multiple alert reports triggered by the same event we'll fancy up all at once to be on a safe side
                    await ManagerActor.AlertsCentralStatusActor.ForceRefreshCentralApplicationStatus(); //Basic application status

                    //Iterate through registered alerts
                    foreach (var alert in CachedSystemAlerts)
                    {
                        // An alert's own timer is only consulted when this pass runs. An alert
                        // therefore fires only when it is enabled, its timer is due, and the
                        // 15-second system-alert timer has also triggered.
                        if (!alert.Enabled || !alert.Timer.ShouldTrigger)
                            continue;

                        //Add report information
                        var disk = alert as DiskSpaceMonitor;
                        if (disk != null)
                        {
                            // The disk status is refreshed just before it is read, so the
                            // condition is checked against current values and not the last
                            // once-a-minute refresh.
                            await ManagerActor.AlertsCentralStatusActor.ForceRefreshDiskStatus(); //Actual disk status

                            var diskStatus = ManagerActor.AlertsCentralStatusActor.GetDiskStatusInfo();
                            if (disk.CheckCondition(diskStatus))
                            {
                                if (!disk.IsTooggled)
                                {
                                    var problem = new StatusProblem(ProblemId.CentralDiskSpace)
                                    {
                                        ProblemDescription = "Low disk space is detected on drive storing temporary files for central instance",
                                        ProblemCause = "This might be result of cental instance failing to store packages inside the repository database or database growing too much",
                                        AlertThatRaisedTheProblem = disk.Id
                                    };
                                    ManagerActor.AlertsCentralStatusActor.TryToAddProblem(problem);

                                    if (disk.ShouldStopAuditingOnLowSpace)
                                    {
                                        // A blocker is added only on the raising side, and only
                                        // when the monitor asks for package loading to stop on low
                                        // space.
                                        AddBlocker(disk);
                                        LogHelper.Warn("Disk space alert was set to stop the package loading process in case of emergency. Done.");
                                    }
                                }
                                else
                                {
                                    ManagerActor.AlertsCentralStatusActor.TryToRemoveProblem(ProblemId.CentralDiskSpace);

                                    // The IsBlocker check lets the clearing side work whether or
                                    // not a blocker was added when the problem was raised.
                                    if (IsBlocker(disk))
                                    {
                                        RemoveBlocker(disk);
                                        LogHelper.Warn("Package loading process that was suspended by disk space alert is now unblocked.");
                                    }
                                }

                                // Reports are processed on both transitions, so recipients hear
                                // about both the low-space state and its end. IsTooggled is
                                // flipped only after the reports are handed on.
                                ProcessAlertReports(disk.Reports);
                                disk.IsTooggled = !disk.IsTooggled;
                            }
                        }
                        else
                        {
                            var tampering = alert as CrdTamperingMonitor;
                            if (tampering != null)
                            {
                                // Tampering and size monitors only start their checks here. No
                                // problem or toggle is handled in this branch, and continue moves
                                // straight to the next alert.
                                ManagerActor.CrdIntegrityActor.StartIntegrity(null, true, true);
                                continue;
                            }

                            var size = alert as CrdSizeMonitor;
                            if (size != null)
                            {
                                ManagerActor.AlertsCrdActor.CheckCrdSize();
                                continue;
                            }

                            // SQL Server connectivity is matched by AlertType rather than by a
                            // type cast like the other monitors. Alerts that match none of the
                            // branches are passed over.
                            if (alert.AlertType == AlertType.SqlServerConnectivity)
                            {
                                // This method is async void and is not awaited, so its work runs
                                // on after the loop continues.
                                CheckSqlServerConnectivity();
                                continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex);
                }
            });
        }

        /// <summary>
        /// Processes the new alert reports.
        /// </summary>
        public Task ProcessAlertReports(List<AlertReport> triggeredReports)
        {
            return Invoke(async () =>
            {
                // A null or empty list returns before anything is logged or sent.
                if (triggeredReports == null || triggeredReports.Count == 0)
                    return;

                AlertsLogger.Debug("New alert reports arrived. Processing.");

                // The repository write is awaited first, so its entities are built before any
                // channel clears a notification flag. The e-mail, GUI and event log steps are then
                // called in order without being awaited.
                await SendReportsToCrd(triggeredReports);
                SendReportsByEmail(triggeredReports);
                SendReportsToGui(triggeredReports);
                WriteReportsToWindowsEventLog(triggeredReports);
            });
        }

        /// <summary>
        /// Logics which will cause change in actor behavior, based on crd size info.
        /// </summary>
        /// <param name="sizeInBytes">Information regarding the central repository database size</param>
        public Task ProcessCrdSizeInfo(long sizeInBytes)
        {
            return Invoke(() =>
            {
                AlertsLogger.Debug("The new info about central repository database size arrived. Checking against the alerts.");

                // Only the first monitor of the CentralRepositorySize type is used. Any other
                // monitor of that type is ignored.
                var alert = CachedSystemAlerts.FirstOrDefault(a => a.AlertType == AlertType.CentralRepositorySize) as CrdSizeMonitor;

                // The same alternation as the disk monitor applies. When IsTooggled is false, a
                // true result raises the alert and sets IsTooggled; the next true result clears it
                // and resets IsTooggled.
                if ((alert != null) && alert.CheckCondition(sizeInBytes))
                {
                    if (!alert.IsTooggled)
                    {
                        // On raising, the reports are handed on before the blocker is added. On
                        // clearing, the blocker is removed before the reports are processed.
                        ProcessAlertReports(alert.Reports);
                        alert.IsTooggled = true;

                        if (alert.StopPackageLoadingOnTrigger)
                        {
                            AddBlocker(alert);
                            LogHelper.Warn("Central repository database size alert was set to stop the package loading process in case of emergency. Done.");
                        }
                    }
                    else
                    {
                        LogHelper.Warn("Detected that central repository database size is back to normal");
                        if (IsBlocker(alert))
                        {
                            RemoveBlocker(alert);
                            LogHelper.Warn("Package loading process that was suspended by central repository database size alert is now resumed again.");
                        }

                        ProcessAlertReports(alert.Reports);
                        alert.IsTooggled = false;
                    }
                }
            });
        }

        /// <summary>
        /// Processes the incomming alert statuses.
        /// </summary>
        public Task ProcessStatuses(List<InstanceStatus> currentStatuses)
        {
            return Invoke(() =>
            {
                AlertsLogger.Debug("Received updated statuses. Checking if alert should be triggered.");
                var alertReports = new List<AlertReport>();

                //Get applicable monitor(-s)
                var connMonitor = CachedSystemAlerts.FirstOrDefault(a => a.AlertType == AlertType.ApplicationConnectivity) as ConnectivityMonitorCentral;

                if ((connMonitor != null) && connMonitor.Enabled)
                {
                    AlertsLogger.Debug("Connectivity monitor active. Updating statuses...");
                    connMonitor.CheckCondition(currentStatuses);
                }

                if (alertReports.Any())
                {
                    ProcessAlertReports(alertReports);
                }
            });
        }

        /// <summary>
        /// Processes the notification when tempering of the central repository database is detected
        /// </summary>
        /// <remarks>
        /// Since integrity check may be trigerred both manually and as scheduled operation, the function handles only to the alert
        /// Shared part of the code is in <see cref="IntegritySqlListenerActor.CheckIntegrityErrors"/>
        /// </remarks>
        public Task ProcessTamperingDetectedMessage()
        {
            return Invoke(() =>
            {
                AlertsLogger.Debug("Received info that tempering was detected on central repository database. Checking if alert should be triggered.");
                // If no tampering monitor is cached, the message is logged and otherwise ignored.
                var tampering = CachedSystemAlerts.FirstOrDefault(a => a.AlertType == AlertType.CentralRepositoryTampering) as CrdTamperingMonitor;

                if (tampering != null)
                {
                    tampering.CheckCondition(true); //Value does not matter
                    // Reports are sent every time this message arrives. Unlike the disk and size
                    // monitors, no IsTooggled state is kept here.
                    ProcessAlertReports(tampering.Reports);
                }
            });
        }

        /// <summary>
        /// Resumes the auditing process.
        /// </summary>
        public override void ResumeAuditingProcess()
        {
            LogHelper.Log("Starting auditing process from AlertsCentral actor");
            // Resuming and stopping both act on ManagerActor.Data.Instance, the record for this
            // instance.
            ManagerActor.ConfigurationActor.StartInstance(ManagerActor.Data.Instance);
        }

        /// <summary>
        /// Stops the auditing process.
        /// </summary>
        public override void StopAuditingProcess()
        {
            LogHelper.Log("Stopping auditing process from AlertsCentral actor");
            ManagerActor.ConfigurationActor.StopInstance(ManagerActor.Data.Instance);
        }

        /// <summary>
        /// Updates the statuses accordingly to suppression settings
        /// </summary>
        /// <param name="newAlerts">Currently configured alerts with their status attached</param>
        protected override void UpdateStatuses(List<AlertsMonitor> newAlerts)
        {
            //Updates statuses based on new alerts
            ManagerActor.AlertsCentralStatusActor.TrimProblems(newAlerts);
        }

        /// <summary>
        /// Raised when the actor has been started.
        /// </summary>
        protected override void Started()
        {
            AlertsLogger.Debug("Central alerts actor was started.");

            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;

            // The repository alert settings are read before the base start logic runs.
            ManagerActor.AlertsCrdActor.ReadSettings();

            base.Started();
        }

        /// <summary>
        /// Raised when the worker actor has been stopped.
        /// </summary>
        protected override void Stopped()
        {
            AlertsLogger.Debug("Central alerts actor was stopped.");

            // The handler is detached on stop, so a stopped actor no longer reacts to
            // configuration changes.
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            base.Stopped();
        }

        /// <summary>
        /// Checks the SQL Server connectivity, updates the related problem and triggers the connectivity alert.
        /// </summary>
        private async void CheckSqlServerConnectivity()
        {
            // The refresh runs on the thread pool and is awaited, so the status read on the next
            // line reflects that refresh.
            await Task.Run(() => ManagerActor.AlertsCentralStatusActor.ForceRefreshSqlServerConnectivityStatus());
            var sqlServerStatus = ManagerActor.AlertsCentralStatusActor.GetSqlServerStatusInfo();
            bool connectable = sqlServerStatus.IsConnectable;

            // The SQL Server problem is added or removed on every call, whether or not the
            // connectivity alert is enabled.
            if (!connectable)
            {
                var problem = new StatusProblem(ProblemId.SqlServerConnectivity);
                problem.ProblemCause = sqlServerStatus.ExceptionMessage;
                problem.ProblemDescription = "Could not establish connection with SQL Server";
                await ManagerActor.AlertsCentralStatusActor.TryToAddProblem(problem);
            }
            else
            {
                await ManagerActor.AlertsCentralStatusActor.TryToRemoveProblem(ProblemId.SqlServerConnectivity);
            }

            var alert = CachedSystemAlerts.FirstOrDefault(a => a.AlertType == AlertType.SqlServerConnectivity) as SqlConnectivityMonitor;
            // A true result hands the reports on and then flips IsTooggled. Successive true
            // results therefore alternate between the lost-connection side and the restored side.
            if ((alert != null) && alert.Enabled && alert.CheckCondition(connectable))
            {
                ProcessAlertReports(alert.Reports);
                alert.IsTooggled = !alert.IsTooggled;
            }
        }

        /// <summary>
        /// Raised when the configuration has been changed.
        /// </summary>
        private async void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // The manager's current alerting configuration is passed to the base class before the
            // change is logged.
            await UpdateAlertingConfiguration(ManagerActor.Configuration.AlertingConfiguration);
            AlertsLogger.Debug("Configuration changed on central alerts actor");
        }

        /// <summary>
        /// Sends newly triggered reports via configured mailing options.
        /// </summary>
        private async void SendReportsByEmail(IEnumerable<AlertReport> triggeredReports)
        {
            // Null entries are skipped here, and only reports flagged with SendEmail are queued.
            var mailReports = triggeredReports.Where(r => r != null && r.Options.NotificationOptions.HasFlag(InformMe.SendEmail)).ToList();

            if (mailReports.Any())
            {
                AlertsLogger.Debug("Queuing reports to be sent by e-mail.");
                // Flags are cleared only after the enqueue call completes.
                await ManagerActor.AlertsMailActor.EnqueueMailReports(mailReports);

                foreach (var report in mailReports)
                {
                    // With the flag cleared, a report processed again will not be mailed a second
                    // time.
                    report.Options.NotificationOptions &= ~InformMe.SendEmail; //Remove flag
                }
            }
        }

        /// <summary>
        /// Sends newly raised problems to central repository database.
        /// </summary>
        private async Task SendReportsToCrd(IEnumerable<AlertReport> triggeredReports)
        {
            AlertsLogger.Debug("Sending reports to central repository database.");
            // Every report is stored in the repository regardless of its notification flags.
            await ManagerActor.AlertsCrdActor.InsertAlertReportsIntoCrd(triggeredReports.Select(p => p.ToEntity()).ToList());
        }

        /// <summary>
        /// Sends newly triggered reports to Gui.
        /// </summary>
        private void SendReportsToGui(IEnumerable<AlertReport> triggeredReports)
        {
            // Only reports flagged with ShowOnGui are selected. If none are flagged, the method
            // returns without sending a message.
            var guiReports = triggeredReports.Where(r => r.Options.NotificationOptions.HasFlag(InformMe.ShowOnGui)).ToList();

            if (!guiReports.Any())
                return;

            AlertsLogger.Debug("Sending reports to GUI.");

            var entities = guiReports.Select(p => p.ToEntity()).ToList();

            //Send intereseted Guis
            var guiId = ManagerActor.CommunicationManager.GetGuiManager();
            // A message is sent only when a GUI manager is returned. It is marked as a partial
            // list, so it carries only these new alerts.
            if (guiId != null)
            {
                ManagerActor.CommunicationManager.SendMessage(new CommAlertsReceived
                {
                    Alerts = entities,
                    PartialList = true,
                }, guiId, 30000);
            }

            //Remove the flag
            foreach (var report in guiReports)
            {
                // The flag is cleared whether or not a GUI manager was found, so these reports are
                // not offered to a GUI again.
                report.Options.NotificationOptions &= ~InformMe.ShowOnGui;
            }
        }

        /// <summary>
        /// Writes newly triggered reports to the Windows Event Log.
        /// </summary>
        private async void WriteReportsToWindowsEventLog(IEnumerable<AlertReport> triggeredReports)
        {
            // Only reports flagged with StoreInWinEventLogs are written to the Windows Event Log.
            var winReports = triggeredReports.Where(r => r.Options.NotificationOptions.HasFlag(InformMe.StoreInWinEventLogs)).ToList();

            if (winReports.Any())
            {
                AlertsLogger.Debug("Queuing reports to be sent to Windows Event Log.");
                try
                {
                    foreach (var report in winReports)
                    {
                        const string logName = @"Application";
                        const string source = @"SelsaRen Audit";
                        var title = report.Options.UserTitle;
                        var summary = report.Options.UserSummary;

                        var fullMessage = title + Environment.NewLine + Environment.NewLine + summary;
                        // Reports with Information severity become Information entries, and every
                        // other severity is written as a Warning.
                        var type = report.Options.Severity == Severity.Information ? EventLogEntryType.Information : EventLogEntryType.Warning;

                        // The event source is created in the Application log the first time it is
                        // missing.
                        if (!EventLog.SourceExists(source))
                            EventLog.CreateEventSource(source, logName);

                        // Each report is written as one entry, with its title and summary
                        // separated by a blank line.
                        EventLog.WriteEntry(source, fullMessage, type);

                        //Remove the flag
                        report.Options.NotificationOptions &= ~InformMe.StoreInWinEventLogs;
                    }
                }
                catch (Exception ex)
                {
                    // One failure stops the loop. Reports not yet written keep their flag, so a
                    // later call with the same reports would try them again.
                    LogHelper.Log("Encountered a problem trying to write to Windows Event Log");
                    LogHelper.Log(ex);
                }
            }
        }
    }
}
