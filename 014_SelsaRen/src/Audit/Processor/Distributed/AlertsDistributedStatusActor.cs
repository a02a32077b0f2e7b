/*
 * Keeps one AuditingInstanceStatus for the manager's instance and offers refresh, query and
 * problem-editing operations on it. Most methods return a task that runs their work through Invoke
 * with false, while GetDiskStatusInfo and GetSqlServerStatusInfo read the status directly on the
 * caller's thread. Started builds the disk, SQL Server and application status objects and
 * subscribes to the manager's ConfigurationChanged event. That handler re-reads application status
 * whenever a configuration exists, and Stopped unsubscribes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.SystemStatus;
using SelsaRen.Audit.Shared.SystemStatus.StatusTypes;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Distributed
{
	/// <summary>
	/// Alerts actor.
	/// </summary>
	public class AlertsDistributedStatusActor : WorkerActor<DistributedMangerActor>
	{
		public AlertsDistributedStatusActor(DistributedMangerActor managerActor)
			: base(managerActor)
		{
			// Only the instance status is built here; its disk, SQL Server and application parts
			// stay unassigned until Started runs.
			this.InstanceStatus = new AuditingInstanceStatus(managerActor.Data.Instance);
		}

		public AuditingInstanceStatus InstanceStatus { get; set; }

		/// <summary>
		/// Try to get an update on the installation, if you have permissions. Swallow any exception.
		/// This call typically takes about a second or less
		/// </summary>
		public System.Threading.Tasks.Task ForceRefreshAuditingApplicationStatus()
		{
			return this.Invoke(() =>
			{
				// Any exception is logged and swallowed, so the returned task completes normally
				// and callers never see the failure.
				try
				{
					// get current version and trace collect status and other good stuff
					this.InstanceStatus.AuditingApplicationStatus.Version = Constants.VersionString;
					this.InstanceStatus.AuditingApplicationStatus.IsTraceCollectionRunning = this.ManagerActor.TraceCollectingActor.IsRunning;
					// Validated means the engine reported no errors, so even one ValidationError
					// sets this to false.
					this.InstanceStatus.AuditingApplicationStatus.IsBeforeAfterValidated = !this.ManagerActor.BeforeAfterActor.EngineValidationErrors.Any();
					this.InstanceStatus.AuditingApplicationStatus.IsBAConfigured = this.ManagerActor.BeforeAfterActor.IsBAConfigured;
					// With no configuration, IsConfigurationStopped and IsActivated keep whatever
					// values they held before.
					if (this.ManagerActor.Configuration != null)
					{
						this.InstanceStatus.AuditingApplicationStatus.IsConfigurationStopped = this.ManagerActor.Configuration.IsStopped;
						this.InstanceStatus.AuditingApplicationStatus.IsActivated = this.ManagerActor.Configuration.IsActivated;
					}
				}
				catch (Exception e)
				{
					Logger.Exception(e);
				}
			}, false);
		}

		public System.Threading.Tasks.Task ForceRefreshDiskStatus()
		{
			// ReSharper disable once ConstantNullCoalescingCondition
			this.InstanceStatus.TempFolderDiskStatus = this.InstanceStatus.TempFolderDiskStatus ?? new DiskStatus(this.ManagerActor.Data.Folder);
			return this.Invoke(() => this.InstanceStatus.TempFolderDiskStatus.Refresh(), false);
		}

		public System.Threading.Tasks.Task ForceRefreshSqlServerConnectivityStatus()
		{
			return this.Invoke(() => this.InstanceStatus.SqlServerStatus.Refresh(), false);
		}

		public DiskStatus GetDiskStatusInfo()
		{
			return this.InstanceStatus.GetDiskStatusInfo();
		}

		public SqlServerStatus GetSqlServerStatusInfo()
		{
			return this.InstanceStatus.GetSqlServerStatusInfo();
		}

		public System.Threading.Tasks.Task<SelsaRen.Audit.Shared.SystemStatus.InstanceStatus> GetStatus()
		{
			return this.Invoke(() =>
			{
				// Each call brings the problem list into line with the configuration: a stopped
				// configuration adds the ConfigurationStopped problem, while a running or missing
				// configuration removes it.
				if (this.ManagerActor.Configuration != null && this.ManagerActor.Configuration.IsStopped)
				{
					StatusProblem problem = new StatusProblem(ProblemId.ConfigurationStopped);
					problem.ProblemDescription = "Configuration is stopped";
					this.InstanceStatus.TryToAddProblem(problem);
				}
				else
				{
					this.InstanceStatus.RemoveProblem(ProblemId.ConfigurationStopped);
				}
				return (SelsaRen.Audit.Shared.SystemStatus.InstanceStatus)this.InstanceStatus;
			}, false);
		}

		public System.Threading.Tasks.Task TrimProblems(List<AlertsMonitor> newAlerts)
		{
			return this.Invoke((() => this.InstanceStatus.TrimProblems(newAlerts)), false);
		}

		public System.Threading.Tasks.Task TryToAddProblem(StatusProblem problem)
		{
			return this.Invoke((() => this.InstanceStatus.TryToAddProblem(problem)), false);
		}

		public System.Threading.Tasks.Task TryToRemoveProblem(ProblemId problem)
		{
			return this.Invoke((() => this.InstanceStatus.RemoveProblem(problem)), false);
		}

		protected override void Started()
		{
			this.InstanceStatus.TempFolderDiskStatus = new DiskStatus(this.ManagerActor.Data.Folder);
			this.InstanceStatus.SqlServerStatus = new SqlServerStatus((this.ManagerActor.AuditingConnectionString));
			this.InstanceStatus.AuditingApplicationStatus = new AuditingApplicationStatus();
			// Removing the handler before adding it keeps a repeated Started from subscribing
			// twice. Removing a handler that was never added does nothing.
			this.ManagerActor.ConfigurationChanged -= this.ManagerActor_ConfigurationChanged;
			this.ManagerActor.ConfigurationChanged += this.ManagerActor_ConfigurationChanged;

			base.Started();
		}

		protected override void Stopped()
		{
			this.ManagerActor.ConfigurationChanged -= this.ManagerActor_ConfigurationChanged;

			base.Stopped();
		}

		private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
		{
			if (this.ManagerActor.Configuration != null)
			{
				// The returned task is not awaited, so the event raiser does not wait for the
				// refresh to finish.
				this.ForceRefreshAuditingApplicationStatus();
			}
		}
	}
}
