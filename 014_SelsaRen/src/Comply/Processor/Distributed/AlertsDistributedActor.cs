/*
 * Evaluates alert monitors on a distributed instance and queues the resulting alert reports, which
 * are sent to the central instance as one serialized message. Data alerts are checked against
 * batches of audit events. System alerts (disk space, custom SQL and SQL Server connectivity) are
 * checked on their own timers by CheckSystemAlerts, which PerformRegularAlertingTasks runs along
 * with SendAlertReports. Work is scheduled through the base Invoke, and every path that adds or
 * sends reports shares one pending list guarded by a single lock. Stopping and resuming auditing
 * are requested from central through start/stop messages.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.SystemStatus;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;

namespace SelsaRen.Comply.Processor.Distributed
{
    public sealed class AlertsDistributedActor : AlertsActor<DistributedMangerActor>
    {
        /// <summary>
        /// Both timers start at construction time with a one-minute period and are read only by
        /// PerformRegularAlertingTasks, to limit how often disk and SQL Server status are
        /// force-refreshed.
        /// </summary>
        private readonly AlertTimer m_checkDiskSpaceTimer;
        private readonly AlertTimer m_checkSqlConnectivityTimer;
        /// <summary>
        /// Reports collect here until central accepts them; a failed send leaves them in place, so
        /// the next SendAlertReports retries the same reports plus any new ones.
        /// </summary>
        private readonly List<AlertReport> m_pendingAlertReports;
        /// <summary>
        /// Taken by AddReport, AddReports and SendAlertReports, so appends cannot interleave with a
        /// send that serializes and then clears the list.
        /// </summary>
        private readonly object m_pendingReportsLocker;

        public override bool AuditingIsRunningOnThisInstance
        {
            get
            {
                // Auditing counts as running on this instance exactly when the manager's trace
                // actor reports IsRunning.
                return ManagerActor.TraceManagerActor.IsRunning;
            }
        }
	
        public AlertsDistributedActor(DistributedMangerActor managerActor)
            : base(managerActor)
        {
            m_checkDiskSpaceTimer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Minutes);
            m_checkSqlConnectivityTimer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Minutes);
            m_pendingAlertReports = new List<AlertReport>();
            m_pendingReportsLocker = new object();
            // Subscribing here as well as in Started is harmless, because Started removes the
            // handler before adding it again.
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
        }

        public Task CheckDataAlerts(IEnumerable<AuditEvent> auditEvents, bool fromBeforeAfter = false)
        {
            return Invoke(
                () =>
                    {
                        // The events are copied into a list inside the invoked work because the
                        // sequence is walked once per data alert. The configuration check comes
                        // after this copy.
                        List<AuditEvent> actualAuditEvents = auditEvents.ToList();
                        if (ManagerActor.Configuration.IsStopped)
                            return;
                        foreach (DataMonitor dataAlert in CachedDataAlerts)
                        {
                            try
                            {
                                if (!dataAlert.Enabled)
                                    continue;
                                // SQL batch data monitors are evaluated only when the caller
                                // passes fromBeforeAfter as true; every other call skips them.
                                if (dataAlert.AlertType == AlertType.SqlBatchDataMonitor && !fromBeforeAfter)
                                    continue;
                                Throttle throttle = dataAlert.Throttle;
                                // A throttled alert skips the whole batch, not single events, and
                                // only when its report options ask for throttling.
                                if (dataAlert.ReportOptions.ThrottleReports && throttle.ShouldSlowDown)
                                    continue;

                                // Each event that meets the condition registers throttle activity
                                // and queues the alert's reports, so an alert matching three
                                // events in a batch calls AddReports three times.
                                actualAuditEvents.ForEach(
                                    pair =>
                                        {
                                            if (!dataAlert.CheckCondition(pair))
                                                return;

                                            throttle.RegisterActivity();

                                            AddReports(dataAlert.Reports);
                                        });
                            }
                            catch (Exception exc)
                            {
                                // A failure in one alert is logged and the loop moves on to the
                                // next alert.
                                AlertsLogger.Exception(exc);
                            }
                        }
                    }
            );
        }

        public Task CheckSystemAlerts()
        {
            return Invoke(
				async () =>
				{
					// Moves m_sqlCheckSemaphore from 0 to 1 atomically. If it is already 1, a
					// check is in progress and this call returns without checking anything.
					if (Interlocked.CompareExchange(ref m_sqlCheckSemaphore, 1, 0) != 0)
					{
						return;
					}

					try
					{
						// Application status is refreshed before any system alert is evaluated.
						await ManagerActor.AlertsDistributedStatusActor.ForceRefreshAuditingApplicationStatus();

						foreach (SystemMonitor alert in CachedSystemAlerts)
						{
							if (!alert.Enabled)
							{
								continue;
							}

							// Each system alert is gated by its own timer, so an enabled alert
							// runs only when that timer is due.
							if (!alert.Timer.ShouldTrigger)
							{
								continue;
							}

							var diskSpaceAlert = alert as DiskSpaceMonitor;
							if (diskSpaceAlert != null)
							{
								await ManagerActor.AlertsDistributedStatusActor.ForceRefreshDiskStatus();

								var diskStatusInfo =
									ManagerActor.AlertsDistributedStatusActor.GetDiskStatusInfo();

								// The toggle flips each time the condition holds. For example, the
								// first true result adds the low-disk problem (and a blocker if
								// configured) and sets IsTooggled. The next true result removes
								// the problem and blocker and clears it. Reports are queued on
								// both transitions.
								if (diskSpaceAlert.CheckCondition(diskStatusInfo))
								{
									if (!diskSpaceAlert.IsTooggled)
									{
										var problem =
											new StatusProblem(ProblemId.TemporaryDirectoryDiskSpaceLow)
											{
												ProblemDescription =
													"Low disk space is detected on drive storing temporary files for central instance",
												ProblemCause =
													"This might be result of auditing instance failing to send packages to central instance due to latency or network failure",
												AlertThatRaisedTheProblem = diskSpaceAlert.Id
											};
										ManagerActor.AlertsDistributedStatusActor.TryToAddProblem(problem);

										if (diskSpaceAlert.ShouldStopAuditingOnLowSpace)
										{
											// The blocker is added only when the alert is set to
											// stop auditing on low space; the matching removal
											// checks IsBlocker first.
											AddBlocker(diskSpaceAlert);
											LogHelper.Warn("Disk space alert was set to stop the auditing process in case of emergency. Done.");
										}
									}
									else
									{
										ManagerActor.AlertsDistributedStatusActor.TryToRemoveProblem(ProblemId.TemporaryDirectoryDiskSpaceLow);
										if (IsBlocker(diskSpaceAlert))
										{
											RemoveBlocker(diskSpaceAlert);
											LogHelper.Warn("Removed low disk space alert block");
										}
									}

									AddReports(diskSpaceAlert.Reports);
									diskSpaceAlert.IsTooggled = !diskSpaceAlert.IsTooggled;
								}
							}
							else
							{
								var customAlert = alert as CustomSqlAlertMonitor;
								if (customAlert != null)
								{
									// A custom SQL alert whose script failed is marked toggled by
									// CheckCustomSqlAlert, and it is skipped here while that flag
									// stays set.
									if (customAlert.IsTooggled)
										continue;
									await CheckCustomSqlAlert(customAlert);
								}
								else
								{
                                    if (alert.AlertType == AlertType.SqlServerConnectivityMonitor)
                                    {
                                        // Awaited, so the check runs inside the guard; it logs
                                        // its own exceptions.
                                        await CheckSqlServerConnectivity();
                                    }
								}
							}
						}
					}
					catch (Exception exc)
					{
						AlertsLogger.Exception(exc);
					}

					// The flag is reset after the catch, so an exception thrown inside the try
					// does not leave later checks locked out.
					Interlocked.Exchange(ref m_sqlCheckSemaphore, 0);
				}
			);
        }

        /// <summary>
        /// 0 means no system-alert check is running and 1 means one is; it is changed only through
        /// Interlocked.
        /// </summary>
        private int m_sqlCheckSemaphore;

        /// <summary>
        /// Runs the alert's own SQL against the auditing connection string and tests the condition
        /// on each returned row, queuing the alert's reports for every row that matches.
        /// </summary>
        private async Task CheckCustomSqlAlert(CustomSqlAlertMonitor customAlert)
        {
            using (var conn = new SqlConnection(ManagerActor.AuditingConnectionString))
            {
                try
                {
                    await conn.OpenAsync();
                    using (var comm = conn.CreateCommand())
                    {
                        // CommandTimeout is in seconds, so the query may run for up to 200
                        // seconds.
                        comm.CommandTimeout = 200;
                        comm.CommandText = customAlert.CustomSql;
                        using (var reader = await comm.ExecuteReaderAsync())
                        {
                            while (reader.Read())
                            {
                                // A result with no columns is thrown into the catch below, where
                                // it is handled like any other script failure.
                                if (reader.FieldCount < 1)
                                {
                                    throw new Exception("No columns returned as a result of the query");
                                }
                                if (customAlert.CheckCondition(reader))
                                {
                                    AddReports(customAlert.Reports);
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    AlertsLogger.Exception(exc);
                    // On any failure the message is stored on the alert and the reports built from
                    // the exception are queued. The alert is then toggled so later system checks
                    // stop running the same script.
                    customAlert.ScriptErrorMessage = exc.Message;
                    var reports = customAlert.PrepareReports(exc);
                    AddReports(reports);
                    customAlert.IsTooggled = true;
                }
            }
        }

        private async Task CheckSqlServerConnectivity()
        {
            try
            {
                // Task.Run unwraps the returned Task, so this await finishes only when the status
                // refresh itself completes.
                await Task.Run(ForceRefreshConnectivityStatus);
                SqlServerStatus statusInfo = ManagerActor.AlertsDistributedStatusActor.GetSqlServerStatusInfo();
                bool success = statusInfo.IsConnectable;
                // A connection failure adds the connection problem, using the exception message
                // from the status as its cause; a successful connection removes that problem.
                if (!success)
                {
                    var problem = new StatusProblem(ProblemId.CouldNotEstablishDbConnection);
                    problem.ProblemCause = statusInfo.ExceptionMessage;
                    problem.ProblemDescription = "Could not establish connection with SQL Server";
                    await ManagerActor.AlertsDistributedStatusActor.TryToAddProblem(problem);
                }
                else
                {
                    await ManagerActor.AlertsDistributedStatusActor.TryToRemoveProblem(ProblemId.CouldNotEstablishDbConnection);
                }
                // The first connectivity monitor in the cached system alerts is looked up here.
                // When it is enabled, the connectable flag is passed to CheckCondition and its
                // reports are queued after that call.
                var sqlConnectivityAlert = CachedSystemAlerts.FirstOrDefault(alert => alert.AlertType == AlertType.SqlServerConnectivityMonitor) as SqlConnectivityMonitor;
                if (sqlConnectivityAlert != null && sqlConnectivityAlert.Enabled)
                {
                    sqlConnectivityAlert.CheckCondition(success);
                    AddReports(sqlConnectivityAlert.Reports);
                }
            }
            catch (Exception exc)
            {
                AlertsLogger.Exception(exc);
            }
        }

        private Task ForceRefreshConnectivityStatus()
        {
            return ManagerActor.AlertsDistributedStatusActor.ForceRefreshSqlServerConnectivityStatus();
        }

        private async void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // Rebuilds alert state from the manager's current alerting configuration each time the
            // configuration changes.
            await UpdateAlertingConfiguration(ManagerActor.Configuration.AlertingConfiguration);
            AlertsLogger.Debug("Configuration changed on distributed alerts actor");
        }

        protected override void Started()
        {
            AlertsLogger.Debug("Distributed alerts actor was started.");
            // Removing the handler before adding it keeps exactly one subscription, even though
            // the constructor has already subscribed.
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
            base.Started();
        }

        protected override void Stopped()
        {
            AlertsLogger.Debug("Distributed alerts actor was stopped.");
            // Detaching here stops configuration changes from reaching this actor after it has
            // stopped.
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            base.Stopped();
        }

        public override Task PerformRegularAlertingTasks()
        {
            return Invoke(() =>
                {
                    // A due timer triggers a refresh that runs ahead of CheckSystemAlerts.
                    // CheckSystemAlerts and SendAlertReports then schedule their own work through
                    // Invoke.
                    if (m_checkDiskSpaceTimer.ShouldTrigger)
                    {
                        ManagerActor.AlertsDistributedStatusActor.ForceRefreshDiskStatus();
                    }
                    if (m_checkSqlConnectivityTimer.ShouldTrigger)
                    {
                        ManagerActor.AlertsDistributedStatusActor.ForceRefreshSqlServerConnectivityStatus();
                    }
                    CheckSystemAlerts();
                    SendAlertReports();
                });
        }

        protected override void UpdateStatuses(List<AlertsMonitor> newAlerts)
        {
            // The new alert list is passed to the status actor's TrimProblems.
            ManagerActor.AlertsDistributedStatusActor.TrimProblems(newAlerts);
        }


        public override void ResumeAuditingProcess()
        {
            LogHelper.Log("Starting auditing process from AlertsDistributedActor");
            AlertsLogger.Debug(string.Format("Requesting from central to resume collecting on {0}.", ManagerActor.Data.Instance));
            // Sends central a start/stop message for this instance with the flag set to false, on
            // a separate task, with a limit of 30000. The reply is not inspected.
            Task.Factory.StartNew(() => ManagerActor.CommunicationManager.SendMessage(new CommInstanceStartStopMessage(ManagerActor.Data.Instance, false), 30000));
        }

        public override async void StopAuditingProcess()
        {
            LogHelper.Log("Stopping auditing process from AlertsDistributedActor");
            AlertsLogger.Debug(string.Format("Requesting from central to stop collecting on {0}.", ManagerActor.Data.Instance));
            // The same message is sent with the flag set to true, and the reply is awaited. A
            // failed reply is only logged.
            ReplyMessage<CommInstanceStartStopMessage> result = await Task.Factory.StartNew(() => ManagerActor.CommunicationManager.SendMessage(new CommInstanceStartStopMessage(ManagerActor.Data.Instance, true), 30000));

            if (!result.Success)
            {
                AlertsLogger.Debug("Could not successfully stop collecting via central, trying manually.");
            }
        }

        public Task SendAlertReports()
        {
            return Invoke(() =>
                {
                    try
                    {
                        lock (m_pendingReportsLocker)
                        {
                            // An empty list sends nothing.
                            if (!m_pendingAlertReports.Any())
                                return;
                            // The whole pending list goes to central as one serialized string, and
                            // the send happens while the lock is held. Report producers therefore
                            // wait until central replies or the 30000 limit runs out.
                            var commSendAlertReportsMessage = new CommAlertsSendTriggeredToCentral(AlertingWrapperForWCF.SerializeToString(m_pendingAlertReports));
                            ReplyMessage<CommAlertsSendTriggeredToCentral> replyMessageNotifyTrigger =
                                ManagerActor.CommunicationManager.SendMessage(commSendAlertReportsMessage, 30000);
                            if (replyMessageNotifyTrigger.Success)
                            {
                                // Reports are cleared only after central confirms success, so
                                // nothing is dropped when a send fails.
                                m_pendingAlertReports.Clear();
                            }
                            else
                            {
                                LogHelper.Warn("Central did not respond with success when sending alert reports to it.");
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        AlertsLogger.Exception(exc);
                    }
                });
        }

        private void AddReport(AlertReport report)
        {
            lock (m_pendingReportsLocker)
            {
                // Single-report counterpart of AddReports, taking the same lock so appends never
                // overlap a send.
                m_pendingAlertReports.Add(report);
            }
        }

        private void AddReports(IEnumerable<AlertReport> reports)
        {
            lock (m_pendingReportsLocker)
            {
                // Appends every report from the given sequence while the lock is held.
                m_pendingAlertReports.AddRange(reports);
            }
        }

    }
}
