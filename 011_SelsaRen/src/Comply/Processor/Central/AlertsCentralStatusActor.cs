/*
 * Tracks the central instance's own health and gathers the status of every instance listed in the
 * central repository, then passes the merged list on for alerting. CollectStatuses fetches the
 * instance list, drops statuses for instances no longer listed, queries each instance in parallel,
 * carries earlier problem details over to fresh statuses and calls TriggerAlerts. The ForceRefresh
 * methods update the disk, SQL Server and application parts of InstanceStatus. Started creates
 * those three parts and subscribes to configuration changes. Most public work runs through the
 * base class's Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Activation;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.SystemStatus;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using SqlServerStatus = SelsaRen.Comply.Shared.SystemStatus.StatusTypes.SqlServerStatus;

namespace SelsaRen.Comply.Processor.Central
{
	public class AlertsCentralStatusActor : WorkerActor<CentralManagerActor>
	{
		#region Private fields
		/// <summary>
		/// Set to 1 while a CollectStatuses pass runs and back to 0 in its finally block, so an
		/// overlapping call returns at once instead of running a second pass.
		/// </summary>
		private int m_connectivityBeingChecked;
		private readonly object m_currentStatusesLocker = new object();
		#endregion

		#region Constructor
		public AlertsCentralStatusActor(CentralManagerActor managerActor)
			: base(managerActor)
		{
			InstanceStatus = new CentralInstanceStatus(managerActor.Data.Instance);
			CurrentStatuses = new List<InstanceStatus>();
		}
		#endregion

		#region Public methods
		public Task CollectStatuses()
		{
			return Invoke(async () =>
			{
				// Atomically claims the flag; if it was already 1, another pass owns it and this
				// call does nothing.
				if (Interlocked.CompareExchange(ref m_connectivityBeingChecked, 1, 0) != 0)
					return;

				try
				{

					AlertsLogger.Debug("Retrieving the list of all instances from the central repository database...");

					var instancesEnumerable = await ManagerActor.AlertsCrdActor.GetAllInstancesFromCrd();
					// A null list ends the pass early; the finally block still clears the flag.
					if (instancesEnumerable == null)
						return;

					var instancesToContact = instancesEnumerable.ToList();

					// Walks backwards so that removing entry i leaves the indexes of unvisited
					// entries unchanged.
					for (int i = CurrentStatuses.Count() - 1; i >= 0; i--)
					{
						if (!instancesToContact.Contains(CurrentStatuses[i].InstanceId))
						{
							CurrentStatuses.Remove(CurrentStatuses[i]);
						}
					}

					AlertsLogger.Debug("List retrieved. Instance count: {0}", instancesToContact.Count);

					// Each instance is queried concurrently; GetInstanceStatusAsync catches its
					// own errors, so WhenAll yields one status per instance.
					var tasks = instancesToContact.Select(GetInstanceStatusAsync).ToList();
					var taskFinished = await Task.WhenAll(tasks);

					AlertsLogger.Debug("Retrieving statuses finished. {0} statuses collected.", 
						taskFinished.Count());

					foreach (var status in taskFinished)
					{
						var actualStatus = CurrentStatuses.FirstOrDefault(s => s.InstanceId == status.InstanceId);
						
						//New one, just add it
						if (actualStatus == null)
							CurrentStatuses.Add(status);
						else //old one, handle it properly
						{
							// Problems still reported by the fresh status take their stored data
							// from the previous one. For example, if the old status had problems A
							// and B and the new one has only A, A's data is copied and B is
							// dropped with the old status.
							if (actualStatus.Problems.Any())
							{
								foreach (var problem in actualStatus.Problems)
								{
									if (status.HasProblem(problem.ProblemId))
									{
										status.CopyFromProblem(actualStatus.GetProblem(problem.ProblemId));
									}
								}
							}

							// The fresh status replaces the old entry, so each instance keeps
							// exactly one entry.
							CurrentStatuses.Remove(actualStatus);
							CurrentStatuses.Add(status);
						}
					}

					TriggerAlerts();
				}
				catch (Exception e)
				{
					AlertsLogger.Exception(e);
				}
				finally
				{
					Interlocked.Exchange(ref m_connectivityBeingChecked, 0);
				}
			});
		}

		public Task ForceRefreshCentralApplicationStatus()
		{
			return Invoke(() =>
			{
				try
				{
					// Lazily creates the application status if Started has not run yet.
					if (InstanceStatus.CentralApplicationStatus == null)
					{
						InstanceStatus.CentralApplicationStatus = new CentralApplicationStatus();
					}

				InstanceStatus.CentralApplicationStatus.Version = Constants.VersionString;
				InstanceStatus.CentralApplicationStatus.IsPackageLoadingRunning =
					ManagerActor.PackageLoadingActor.IsRunning;

				if (ManagerActor.Configuration != null)
				{
					InstanceStatus.CentralApplicationStatus.IsConfigurationStopped =
						ManagerActor.Configuration.IsStopped;
				}

				var activationManager = DllActivationManager<Audit2016ActivationManager>.Instance;
				InstanceStatus.CentralApplicationStatus.ActivationState = activationManager.State;

				// The flag is true only when the manager's license state is NotEnoughLicensies.
				InstanceStatus.CentralApplicationStatus.IsNumberOfLicensesExceeded =
					ManagerActor.LicenseState == Shared.Helpers.LicenseState.NotEnoughLicensies;
				}
				catch (Exception exc)
				{
					// Failures while reading manager state are logged and not passed to the
					// caller.
					LogHelper.Log(exc);
				}
			});
		}

		public Task ForceRefreshDiskStatus()
		{
			return Invoke(() =>
			{
				// Recreated only when missing; an existing DiskStatus keeps its folder and is just
				// refreshed.
				if (InstanceStatus.PackagesFolderDiskStatus == null)
				{
					InstanceStatus.PackagesFolderDiskStatus = new DiskStatus(ManagerActor.Data.Folder);
				}

				InstanceStatus.PackagesFolderDiskStatus.Refresh();
			});
		}

		public Task ForceRefreshSqlServerConnectivityStatus()
		{
			return Invoke(() =>
			{
				if (InstanceStatus.SqlServerStatus == null)
				{
					InstanceStatus.SqlServerStatus = new SqlServerStatus(ManagerActor.CrdConnectionString);
				}

				InstanceStatus.SqlServerStatus.Refresh();
			});
		}

		/// <summary>
		/// Reads InstanceStatus directly, without going through Invoke.
		/// </summary>
		public DiskStatus GetDiskStatusInfo()
		{
			return InstanceStatus.GetDiskStatusInfo();
		}

		public SqlServerStatus GetSqlServerStatusInfo()
		{
			return InstanceStatus.GetSqlServerStatusInfo();
		}

		public Task<InstanceStatus> GetStatus()
		{
			return Invoke(() => InstanceStatus);
		}

		public static bool NetworkExists()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		public Task TrimProblems(List<AlertsMonitor> newAlerts)
		{
			return Invoke(() => InstanceStatus.TrimProblems(newAlerts));
		}

		public Task TryToAddProblem(StatusProblem problem)
		{
			return Invoke(() => InstanceStatus.TryToAddProblem(problem));
		}

		public Task TryToRemoveProblem(ProblemId problem)
		{
			return Invoke(() => InstanceStatus.RemoveProblem(problem));
		}
		#endregion

		#region Overrides of WorkerActor

		/// <summary>
		/// Builds fresh disk, SQL Server and application status objects each time the actor starts.
		/// </summary>
		protected override void Started()
		{
			InstanceStatus.PackagesFolderDiskStatus = new DiskStatus(ManagerActor.Data.Folder);
			InstanceStatus.SqlServerStatus = new SqlServerStatus(ManagerActor.CrdConnectionString);
			InstanceStatus.CentralApplicationStatus = new CentralApplicationStatus();

			// Removing the handler before adding it keeps a single subscription if Started runs
			// more than once.
			ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
			ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
		}

		#endregion

		#region Properties
		public List<InstanceStatus> CurrentStatuses { get; set; }
		public CentralInstanceStatus InstanceStatus { get; set; }
		#endregion

		#region Private methods
		private async Task<InstanceStatus> GetInstanceStatusAsync(InstanceId instanceToContact)
		{
			// The central instance is not messaged; its own InstanceStatus object is returned and
			// placed in CurrentStatuses.
			if (instanceToContact.IsCentral)
			{
				return InstanceStatus;
			}

			AuditingInstanceStatus status = new AuditingInstanceStatus(instanceToContact);

			AlertsLogger.Debug("Retrieving status for instance {0}.", instanceToContact);

			try
			{
				// Without any network interface available, the instance is reported unreachable
				// without trying to send.
				if (!NetworkExists())
				{
					var networkProblem = new StatusProblem(ProblemId.COULD_NOT_CONTACT_INSTANCE);
					networkProblem.ProblemCause = "There is no network on central machine";
					networkProblem.ProblemDescription = "No network could be accessed from central machine";
					networkProblem.ProblemSolution = "Check your network connection";
					status.TryToAddProblem(networkProblem);

					AlertsLogger.Warning("NO CONNECTION ON CENTRAL!");

					return status;
				}

				// The send runs on the thread pool with its own timeout argument, while the wait
				// below puts a hard 35-second limit on it.
				var statusMessageTask = Task.Run(() => ManagerActor
					.CommunicationManager.SendMessage<CommAlertsGetInstanceStatus>(
					new CommAlertsGetInstanceStatus(), 
					instanceToContact.Name, 5000));

				var problem = new StatusProblem(ProblemId.COULD_NOT_CONTACT_INSTANCE);

				// WhenAny returns whichever finishes first; if the delay wins, the send task is
				// left running and the instance is marked unreachable.
				if (await Task.WhenAny(statusMessageTask, Task.Delay(35000)) == statusMessageTask)
				{
					var message = await statusMessageTask;

					if (message.Success)
					{
						// On success the instance's own reported status replaces the local one,
						// with any stale contact problem removed.
						status = (AuditingInstanceStatus) message.Message.InstanceStatus;
						status.RemoveProblem(ProblemId.COULD_NOT_CONTACT_INSTANCE);
						return status;
					}

					// A completed but failed send records the communication layer's reason as the
					// cause.
					problem.ProblemCause = message.FailureReason;
				}
				else
				{
					AlertsLogger.Warning("Instance {0} hit HARD timeout.", instanceToContact);
					problem.ProblemCause = string.Format("Communication protocol is down for instance {0}",
						instanceToContact);
				}

				problem.ProblemDescription = "Instance is not connectable";
				status.TryToAddProblem(problem);
			}
			catch(Exception e)
			{
				// On an exception the status is still returned, marked unreachable, so one
				// failing instance never fails the whole WhenAll.
				AlertsLogger.Exception(e);
				var exceptionProblem = new StatusProblem(ProblemId.COULD_NOT_CONTACT_INSTANCE);
				exceptionProblem.ProblemCause = e.Message;
				exceptionProblem.ProblemDescription = "Instance is not connectable";
				status.TryToAddProblem(exceptionProblem);
			}

			return status;
		}

		private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
		{
			if (ManagerActor.Configuration != null)
			{
				// The returned task is not awaited, so the handler returns before the refresh
				// completes.
				ForceRefreshCentralApplicationStatus();
			}
		}

		private void TriggerAlerts()
		{
			// Passes the live CurrentStatuses list itself, not a copy.
			ManagerActor.AlertsCentralActor.ProcessStatuses(CurrentStatuses);
		}
		#endregion
	}
}
