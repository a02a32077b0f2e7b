/*
 * Checks alerts on an auditing instance and forwards the triggered reports to the central
 * instance. Data alerts are checked against batches of audit events. System alerts for disk space,
 * custom SQL scripts and SQL Server connectivity are checked when their own timers fire. Every
 * triggered report goes into one pending list guarded by a lock, and a recurring task refreshes
 * status, runs the system checks and then sends that list to central. Starting and stopping
 * auditing is requested from central by message, and configuration changes reload alerting through
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.SystemStatus;
using SelsaRen.Audit.Shared.SystemStatus.StatusTypes;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Distributed
{
	/// <summary>
	/// Most public work is wrapped in the base class's Invoke, with false passed as its second
	/// argument in every call here.
	/// </summary>
	public sealed class AlertsDistributedActor : AlertsActor<DistributedMangerActor>
	{
		/// <summary>
		/// Fires once a minute from construction; PerformRegularAlertingTasks uses it to decide
		/// when to force a disk status refresh.
		/// </summary>
		private readonly AlertTimer m_checkDiskSpaceTimer;
		private readonly AlertTimer m_checkSqlConnectivityTimer;
		/// <summary>
		/// Filled by AddReports from every kind of check and emptied only after central accepts a
		/// send, so reports from a failed send are retried together with later ones.
		/// </summary>
		private readonly List<AlertReport> m_pendingAlertReports;
		/// <summary>
		/// Guards m_pendingAlertReports, which is touched both by the checks and by
		/// SendAlertReports.
		/// </summary>
		private readonly object m_pendingReportsLocker;

		/// <summary>
		/// 0 when no system-alert pass is running and 1 while one is; a pass that finds it at 1 is
		/// skipped rather than queued.
		/// </summary>
		private int m_sqlCheckSemaphore;

		public AlertsDistributedActor(DistributedMangerActor managerActor)
			: base(managerActor)
		{
			m_checkDiskSpaceTimer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Minutes);
			m_checkSqlConnectivityTimer = new AlertTimer(DateTimeOffset.Now, 1, TimeUnit.Minutes);

			m_pendingAlertReports = new List<AlertReport>();
			m_pendingReportsLocker = new object();

			// Started also subscribes, but it removes the handler first, so the handler is not
			// attached twice.
			ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
		}

		public override bool AuditingIsRunningOnThisInstance
		{
			get { return ManagerActor.TraceManagerActor.IsRunning; }
		}

		public Task CheckDataAlerts(IEnumerable<AuditEvent> auditEvents, bool fromBeforeAfter = false)
		{
			return Invoke(() =>
			{
				// Materialized once because the events are enumerated again for every monitor.
				var auditEventsList = auditEvents.ToList();

				if(ManagerActor.Configuration.IsStopped) return;
				
				foreach (var dataAlertMonitor in CachedDataAlerts)
				{
					try
					{
						if (!dataAlertMonitor.Enabled) continue;
						//stop or slow down checking of alerts in certain situations
						if (dataAlertMonitor.AlertType == AlertType.BlockAndKillEvent && !fromBeforeAfter) continue;

						var dataAlertMonitorThrottle = dataAlertMonitor.Throttle;
						if (dataAlertMonitor.ReportOptions.ThrottleReports && dataAlertMonitorThrottle.ShouldSlowDown) continue;

						foreach (var auditEvent in auditEventsList)
						{
							// Each matching event registers throttle activity and queues the
							// monitor's reports again, so three matching events in one batch queue
							// its reports three times.
							if (dataAlertMonitor.CheckCondition(auditEvent))
							{
								dataAlertMonitorThrottle.RegisterActivity();
								AddReports(dataAlertMonitor.Reports);
							}
						}
					}
					catch (Exception ex)
					{
						// A failing monitor is logged and the loop moves on to the next monitor.
						Logger.Exception(ex);
					}
				}
			}, false /* should be false because it logically belongs to User-actions with a stop-check*/);
		}

		public Task CheckSystemAlerts()
		{
			return Invoke(async () =>
			{
				// Only the caller that swaps 0 to 1 runs the pass.
				if (Interlocked.CompareExchange(ref m_sqlCheckSemaphore, 1, 0) == 0)
				{
					try
					{
						// Application status is refreshed once before any monitor is examined.
						await ManagerActor.AlertsDistributedStatusActor.ForceRefreshAuditingApplicationStatus();
						
						foreach (var sysMonitor in CachedSystemAlerts)
						{
							if (!sysMonitor.Enabled || !sysMonitor.Timer.ShouldTrigger) continue;

							var lowDiskSpaceAlert = sysMonitor as DiskSpaceMonitor;
							if (lowDiskSpaceAlert != null)
							{
								//first we get the slowest value so we don't spam other actors
								//it's important to maintain the semantical order of the statuses because other statuses depend on others even though they are independent
								await ManagerActor.AlertsDistributedStatusActor.ForceRefreshDiskStatus();
								var diskStatus = ManagerActor.AlertsDistributedStatusActor.GetDiskStatusInfo();
								if (lowDiskSpaceAlert.CheckCondition(diskStatus))
								{

									// IsTooggled flips each time the condition holds. On the first
									// hit (flag false) the problem is raised and a blocker may be
									// added. On the next hit (flag true) the problem and blocker
									// are removed. Reports are queued on both hits.
									if (!lowDiskSpaceAlert.IsTooggled)
									{
										var addLowDiskStatus = new StatusProblem(ProblemId.LowDiskSpaceOnLocalInstance)
										{
											ProblemDescription = "Low disk space is detected on drive storing temporary files for central instance",
											ProblemCause = "This might be result of auditing instance failing to send packages to central instance due to latency or network failure",
											AlertThatRaisedTheProblem = lowDiskSpaceAlert.Id
										};
										await ManagerActor.AlertsDistributedStatusActor.TryToAddProblem(addLowDiskStatus);
										if (lowDiskSpaceAlert.ShouldStopAuditingOnLowSpace)
										{
											AddBlocker(lowDiskSpaceAlert);
											Logger.Warning("Disk space alert was set to stop the auditing process in case of emergency. Done.");
										}
									}
									else
									{
										await ManagerActor.AlertsDistributedStatusActor.TryToRemoveProblem(ProblemId.LowDiskSpaceOnLocalInstance);
										if (IsBlocker(lowDiskSpaceAlert))
										{
											RemoveBlocker(lowDiskSpaceAlert);
											Logger.Warning("Removed low disk space alert block");
										}
									}
									AddReports(lowDiskSpaceAlert.Reports);
									lowDiskSpaceAlert.IsTooggled = !lowDiskSpaceAlert.IsTooggled;
								}
							}
							else
							{
								var customSqlMonitor = sysMonitor as CustomSqlAlertMonitor;
								if (customSqlMonitor != null)
								{
									// A custom SQL monitor is toggled after its script fails, and
									// from then on every pass skips it.
									if (customSqlMonitor.IsTooggled) continue;
									
									await CheckCustomSqlAlert(customSqlMonitor);
								} // end custom sql script alert checking
								else if (sysMonitor.AlertType == AlertType.SqlServerNotAccessible)
								{
									// check for SQL connectivity
									await CheckSqlServerConnectivity();
								}
							}
						} //end foreach alert checking
					}
					catch (Exception ex)
					{
						Logger.Exception(ex);
					}
					finally
					{
						// Reset in finally so that an exception cannot leave later passes locked
						// out.
						Interlocked.Exchange(ref m_sqlCheckSemaphore, 0);
					}
				}
			}, false /* should be false because it logically belongs to User-actions with a stop-check*/);
		}

		public override Task PerformRegularAlertingTasks()
		{
			return Invoke(() =>
			{
				// The refresh tasks started here are not awaited before the system checks are
				// queued.
				if (m_checkDiskSpaceTimer.ShouldTrigger)
					ManagerActor.AlertsDistributedStatusActor.ForceRefreshDiskStatus();
				if (m_checkSqlConnectivityTimer.ShouldTrigger)
					ManagerActor.AlertsDistributedStatusActor.ForceRefreshSqlServerConnectivityStatus();

				// Both calls queue their own Invoke and return tasks that are not awaited here.
				CheckSystemAlerts();
				SendAlertReports();
			}, false /* should be false because it is a recurring task */);
		}

		public override void ResumeAuditingProcess()
		{
			Logger.Info("Starting auditing process from AlertsDistributedActor");
			Logger.Debug(string.Format("Requesting from central to resume collecting on {0}.", ManagerActor.Data.Instance));

			// The false flag asks central to resume collecting. The send runs on a background task
			// with a 30-second timeout, and its result is not examined.
			Task.Factory.StartNew(() => ManagerActor.CommunicationManager.SendMessage(new CommInstanceStartStopMessage(ManagerActor.Data.Instance, false), 30 * 1000));
		}

		public Task SendAlertReports()
		{
			return Invoke(() =>
			{
				try
				{
					lock (m_pendingReportsLocker)
					{
						// With nothing pending, no message is sent.
						if (!m_pendingAlertReports.Any()) return;

						// The whole pending list is serialized into a single message.
						var reports = new CommAlertsSendTriggeredToCentral(AlertingWrapperForWCF.SerializeToString(m_pendingAlertReports));

						// The lock is held during the send, so AddReports calls wait up to the
						// timeout; on failure the list is kept for the next attempt.
						if (ManagerActor.CommunicationManager.SendMessage(reports, 30*1000 /* 30 second timeout until central responds */).Success)
						{
							m_pendingAlertReports.Clear();
						}
						else
						{
							Logger.Warning("Central did not respond with success when sending alert reports to it.");
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}, false /*Should not have stop-check because logically should work even if we are stopping*/);
		}

		public override async void StopAuditingProcess()
		{
			Logger.Info("Stopping auditing process from AlertsDistributedActor");
			Logger.Debug(string.Format("Requesting from central to stop collecting on {0}.", ManagerActor.Data.Instance));

			// The true flag asks central to stop collecting. The result is awaited only so that a
			// failure can be logged.
			var res = await Task.Factory.StartNew(() => ManagerActor.CommunicationManager.SendMessage(new CommInstanceStartStopMessage(ManagerActor.Data.Instance, true), 30 * 1000));

			if (!res.Success)
				Logger.Debug("Could not successfully stop collecting via central, trying manually.");
		}


		protected override void Started()
		{
			Logger.Debug("Distributed alerts actor was started.");
			// Removing before adding keeps exactly one subscription, even if Started runs more
			// than once.
			ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
			ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
			base.Started();
		}

		protected override void Stopped()
		{
			Logger.Debug("Distributed alerts actor was stopped.");
			// Unsubscribed so that configuration changes no longer reach a stopped actor.
			ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
			base.Stopped();
		}

		protected override void UpdateStatuses(List<AlertsMonitor> newAlerts)
		{
			// Passes the new alert list to the status actor so it can trim problems against it.
			ManagerActor.AlertsDistributedStatusActor.TrimProblems(newAlerts);
		}

		private void AddReports(IEnumerable<AlertReport> reports)
		{
			lock (m_pendingReportsLocker)
			{
				m_pendingAlertReports.AddRange(reports);
			}
		}

		private async Task CheckCustomSqlAlert(CustomSqlAlertMonitor customAlert)
		{
			// Each check opens its own connection to the auditing database and disposes it when
			// done.
			using (var sqlConnection = new SqlConnection(ManagerActor.AuditingConnectionString))
			{
				try
				{
					await sqlConnection.OpenAsync();
					using (var cmd = sqlConnection.CreateCommand())
					{
						// Allows the custom script up to 200 seconds.
						cmd.CommandTimeout = 200;
						cmd.CommandText = customAlert.CustomSql;

						using (var reader = await cmd.ExecuteReaderAsync())
						{
							while (reader.Read())
							{
								// Checked for every row read; a result with no columns is treated
								// as a script error by the catch below.
								if (reader.FieldCount < 1)
								{
									throw new Exception("No columns returned as a result of the query");
								}

								// Each row is checked separately, and every row meeting the
								// condition queues the reports again.
								var alert = customAlert.CheckCondition(reader);
								if (alert)
									AddReports(customAlert.Reports);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					// Any failure stores the error message, queues error reports and toggles the
					// monitor, so CheckSystemAlerts skips it from then on.
					customAlert.ScriptErrorMessage = ex.Message;
					var reports = customAlert.PrepareReports(ex);
					AddReports(reports);
					customAlert.IsTooggled = true;
				}
			} //end using connection
		} //end custom sql alert checking

		private async Task CheckSqlServerConnectivity()
		{
			// The refresh is awaited so that the status read next reflects it.
			await Task.Run(() =>
			{
				return ManagerActor.AlertsDistributedStatusActor.ForceRefreshSqlServerConnectivityStatus();
			});

			var sqlServerStatus = ManagerActor.AlertsDistributedStatusActor.GetSqlServerStatusInfo();
			if (sqlServerStatus.IsConnectable == false)
			{
				//create info about problem
				var sqlProblem = new StatusProblem(ProblemId.SqlServerNotAccessible);
				// The exception message from the connectivity status becomes the problem's cause.
				sqlProblem.ProblemCause = sqlServerStatus.ExceptionMessage;
				sqlProblem.ProblemDescription = "Could not establish connection with SQL Server";
				await ManagerActor.AlertsDistributedStatusActor.TryToAddProblem(sqlProblem);
			}
			else
			{
				// Connectivity restored clears any earlier not-accessible problem.
				await ManagerActor.AlertsDistributedStatusActor.TryToRemoveProblem(ProblemId.SqlServerNotAccessible);
			}


			// Only the first monitor of this type is consulted, whichever monitor triggered the
			// call.
			var alert =
				CachedSystemAlerts.FirstOrDefault(a => a.AlertType == AlertType.SqlServerNotAccessible) as
					SqlConnectivityMonitor;
			if (alert != null && alert.Enabled)
			{
				// The reports are queued only when the condition held.
				if (alert.CheckCondition(sqlServerStatus.IsConnectable))
					AddReports(alert.Reports);
			}
		}

		/// <summary>
		/// Logging happens only after the alerting configuration reload completes.
		/// </summary>
		private async void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
		{
			await UpdateAlertingConfiguration(ManagerActor.Configuration.AlertingConfiguration);
			Logger.Debug("Configuration changed on distributed alerts actor");
		}

		/// <summary>
		/// Runs the same system-alert pass as CheckSystemAlerts, but directly rather than through
		/// Invoke. It shares m_sqlCheckSemaphore, so the two passes cannot overlap.
		/// </summary>
		private async Task CheckSystemAlertsForDistributed()
		{
			if (Interlocked.CompareExchange(ref m_sqlCheckSemaphore, 1, 0) == 0)
			{
				try
				{
					await ManagerActor.AlertsDistributedStatusActor.ForceRefreshAuditingApplicationStatus();

					foreach (var sysMonitor in CachedSystemAlerts)
					{
						// Monitors that are disabled, or whose timer has not fired, are left for a
						// later pass.
						if (!sysMonitor.Enabled || !sysMonitor.Timer.ShouldTrigger) continue;

						var lowDiskSpaceAlert = sysMonitor as DiskSpaceMonitor;
						if (lowDiskSpaceAlert != null)
						{
							//first we get the slowest value so we don't spam other actors
							//it's important to maintain the semantical order of the statuses because other statuses depend on others even though they are independent
							await ManagerActor.AlertsDistributedStatusActor.ForceRefreshDiskStatus();
							var diskStatus = ManagerActor.AlertsDistributedStatusActor.GetDiskStatusInfo();
							if (lowDiskSpaceAlert.CheckCondition(diskStatus))
							{

								if (!lowDiskSpaceAlert.IsTooggled)
								{
									var addLowDiskStatus = new StatusProblem(ProblemId.LowDiskSpaceOnLocalInstance)
									{
										ProblemDescription = "Low disk space is detected on drive storing temporary files for central instance",
										ProblemCause = "This might be result of auditing instance failing to send packages to central instance due to latency or network failure",
										AlertThatRaisedTheProblem = lowDiskSpaceAlert.Id
									};
									await ManagerActor.AlertsDistributedStatusActor.TryToAddProblem(addLowDiskStatus);
									if (lowDiskSpaceAlert.ShouldStopAuditingOnLowSpace)
									{
										AddBlocker(lowDiskSpaceAlert);
										Logger.Warning("Disk space alert was set to stop the auditing process in case of emergency. Done.");
									}
								}
								else
								{
									await ManagerActor.AlertsDistributedStatusActor.TryToRemoveProblem(ProblemId.LowDiskSpaceOnLocalInstance);
									if (IsBlocker(lowDiskSpaceAlert))
									{
										RemoveBlocker(lowDiskSpaceAlert);
										Logger.Warning("Removed low disk space alert block");
									}
								}
								AddReports(lowDiskSpaceAlert.Reports);
								// The flag flips after reports are queued, so the next hit takes
								// the other branch.
								lowDiskSpaceAlert.IsTooggled = !lowDiskSpaceAlert.IsTooggled;
							}
						}
						else
						{
							var customSqlMonitor = sysMonitor as CustomSqlAlertMonitor;
							if (customSqlMonitor != null)
							{
								if (customSqlMonitor.IsTooggled) continue;

								await CheckCustomSqlAlert(customSqlMonitor);
							} // end custom sql script alert checking
							else if (sysMonitor.AlertType == AlertType.SqlServerNotAccessible)
							{
								// check for SQL connectivity
								await CheckSqlServerConnectivity();
							}
						}
					} //end foreach alert checking
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
				finally
				{
					// The semaphore is released whether the pass finished or threw.
					Interlocked.Exchange(ref m_sqlCheckSemaphore, 0);
				}
			}
		}
	}
}
