/*
 * Keeps one AuditingInstanceStatus for the manager's instance current from the manager's other
 * actors and its configuration. The refresh methods and problem edits run their work through the
 * base Invoke, while GetDiskStatusInfo and GetSqlServerStatusInfo read the status directly.
 * Started replaces the disk, SQL Server and application parts of the status with new objects. It
 * also subscribes to ConfigurationChanged, which triggers an application refresh, and Stopped
 * unsubscribes. GetStatus adds or removes the stopped-configuration problem before returning the
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.SystemStatus;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using SelsaRen.Comply.Processor.Core;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class AlertsDistributedStatusActor : WorkerActor<DistributedMangerActor>
    {
        #region Ctor

        public AlertsDistributedStatusActor(DistributedMangerActor managerActor)
            : base(managerActor)
        {
            InstanceStatus = new AuditingInstanceStatus(managerActor.Data.Instance);
        }

        #endregion

        #region Properties

        public AuditingInstanceStatus InstanceStatus { get; set; }

        #endregion

        #region API

        public Task ForceRefreshAuditingApplicationStatus()
        {
            return Invoke(() =>
            {
                try
                {
                    AuditingApplicationStatus auditingStatus = InstanceStatus.AuditingApplicationStatus;
                    auditingStatus.Version = Constants.VersionString;
                    auditingStatus.IsTraceCollectionRunning = ManagerActor.TraceCollectingActor.IsRunning;
                    // Counts as validated only when the before/after engine reports no validation
                    // errors.
                    auditingStatus.IsBeforeAfterValidated = ManagerActor.BeforeAfterActor.EngineValidationErrors.Any() == false;

                    auditingStatus.IsBeforeAfterDatabasePresent = ManagerActor.BeforeAfterActor.GetBeforeAfterDbStatus() == BeforeAfterActor.BeforeAfterDatabaseStatus.Installed;
                    // Deleting the before/after database is reported as allowed only while that
                    // actor is in its Idle state.
                    auditingStatus.CanBeforeAfterDbBeDeleted = ManagerActor.BeforeAfterActor.State == BeforeAfterActor.BeforeAfterActorState.Idle;

                    // Without a configuration, the three configuration-based fields keep whatever
                    // values they held before.
                    if (ManagerActor.Configuration != null)
                    {
                        auditingStatus.IsConfigurationStopped = ManagerActor.Configuration.IsStopped;
                        auditingStatus.IsActivated = ManagerActor.Configuration.IsActivated;
                        auditingStatus.AuditingFilterString = ManagerActor.Configuration.GetAuditingFilterString();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and does not escape the delegate, and any fields set
                    // before the throw keep their new values.
                    LogHelper.Log(ex);
                }
            });
        }

        public Task ForceRefreshDiskStatus()
        {
            // Creates the disk status on demand if Started has not supplied one yet, so the
            // refresh below has an object to call. This check runs on the caller's thread, outside
            // Invoke.
            if (InstanceStatus.TempFolderDiskStatus == null)
            {
                InstanceStatus.TempFolderDiskStatus = new DiskStatus(ManagerActor.Data.Folder);
            }

            return Invoke(() => InstanceStatus.TempFolderDiskStatus.Refresh());
        }

        public Task ForceRefreshSqlServerConnectivityStatus()
        {
            return Invoke(() => InstanceStatus.SqlServerStatus.Refresh());
        }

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
            return Invoke(() =>
            {
                // A stopped configuration adds the ConfigurationIsStopped problem, while a missing
                // or running configuration removes it, so each call brings the problem list in
                // line with the current configuration.
                if (ManagerActor.Configuration != null && ManagerActor.Configuration.IsStopped)
                {
                    var problem = new StatusProblem(ProblemId.ConfigurationIsStopped)
                        {
                            ProblemDescription = "Configuration is stopped"
                        };
                    InstanceStatus.TryToAddProblem(problem);
                }
                else
                {
                    InstanceStatus.RemoveProblem(ProblemId.ConfigurationIsStopped);
                }
                // Hands back the held status object cast to the InstanceStatus type the task
                // carries.
                return (InstanceStatus)InstanceStatus;
            });
        }

        public Task TrimProblems(List<AlertsMonitor> newAlerts)
        {
            return Invoke(() =>
                InstanceStatus.TrimProblems(newAlerts));
        }

        public Task TryToAddProblem(StatusProblem problem)
        {
            return Invoke(() =>
                InstanceStatus.TryToAddProblem(problem));
        }

        public Task TryToRemoveProblem(ProblemId problem)
        {
            return Invoke(() =>
                InstanceStatus.RemoveProblem(problem));
        }
        #endregion
        #region Overrides

        protected override void Started()
        {
            InstanceStatus.TempFolderDiskStatus = new DiskStatus(ManagerActor.Data.Folder);
            InstanceStatus.SqlServerStatus = new SqlServerStatus(ManagerActor.AuditingConnectionString);
            InstanceStatus.AuditingApplicationStatus = new AuditingApplicationStatus();

            // Removing the handler before adding it keeps a repeated start from subscribing it
            // twice.
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
            base.Started();
        }

        protected override void Stopped()
        {
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            base.Stopped();
        }
        #endregion
        #region Private methods

        private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            if (ManagerActor.Configuration != null)
            {
                // The returned task is not awaited, so the handler returns without waiting for the
                // refresh to finish.
                ForceRefreshAuditingApplicationStatus();
            }
        }

        #endregion
    }
}
