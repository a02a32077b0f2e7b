/*
 * Runs one scheduled agent command and re-arms its timer after each run. The constructor and every
 * completed Execute end in SetNextSchedule, which cancels the current timer and sets it to the
 * next interval from the schedule. The timer's Elapsed handler calls Execute. Execute runs the
 * command on a task and waits for it, so the calling thread is held for the whole run. OnStarted
 * and OnCompleted bracket each run and share m_result and the start and end times. OnCompleted
 * raises an alert, logs activity to the central repository, hands results to other managers and
 * requests email.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Manager;
using SelsaRen.Manage.Agent.Properties;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Servers;

namespace SelsaRen.Manage.Agent.Classes
{
    public class Job
    {
        /// <summary>
        /// The task of the current or latest run; null until the first Execute.
        /// </summary>
        private Task m_workerTask;
        private DateTime m_endTime = DateTime.Now;
        /// <summary>
        /// The outcome of the latest run, read by OnCompleted when it builds the alert.
        /// </summary>
        private JobResultEnum m_result = JobResultEnum.Success;
        private DateTime m_startTime = DateTime.Now;
        /// <summary>
        /// Its Elapsed handler is attached in SetNextSchedule and detached in CancelSchedule, so
        /// each rescheduling leaves a single subscription.
        /// </summary>
        private System.Timers.Timer m_timer = new System.Timers.Timer();

        public Job(JobInfo jobInfo)
        {
            JobInfo = jobInfo;
            // Arms the timer at once, so constructing a Job with a schedule starts it running by
            // itself.
            SetNextSchedule();
        }

        /// <summary>
        /// Only a task in the Running state counts; a task that has been created but not yet
        /// started, or has finished, is not in progress.
        /// </summary>
        public bool InProgress => m_workerTask != null && m_workerTask.Status == TaskStatus.Running;

        public JobInfo JobInfo { get; }

        public void CancelSchedule()
        {
            try
            {
                m_timer.Stop();
                // Detaching here, before SetNextSchedule reattaches, keeps the handler from being
                // added twice, which would run Execute twice per tick.
                m_timer.Elapsed -= m_timer_Elapsed;
                if (InProgress)
                {
                    // Blocks until the current run ends, so cancelling does not return while the
                    // command is still executing. When this is reached from the end of Execute,
                    // the task has already finished and the wait is skipped.
                    m_workerTask.Wait();
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        public void Execute()
        {
            // A second call during a run returns at once and does not reschedule.
            if (InProgress)
            {
                return;
            }

            m_workerTask = Task.Factory.StartNew(() =>
            {
                OnStarted();

                try
                {
                    //check if command is enabled, skip if not
                    if (!JobInfo.Enabled)
                    {
                        // A disabled job still passes through finally, so OnCompleted raises a
                        // Skipped alert and may send mail.
                        m_result = JobResultEnum.Skipped;
                        JobInfo.Command.Message = Shared.Properties.Resources.Skipped_Disabled;
                        return;
                    }

                    //refresh servers in case that server info was changed in the meantime
                    List<SqlServerInfo> servers = MainManager.Instance.CentralRepository.RefreshServerInfos(JobInfo.RelatedServers);
                  
                    // Stored on the command so that its Execute works with the refreshed server
                    // details.
                    JobInfo.Command.RefreshedServers = servers;

                    //get servers that are in maintenance period, don't skip them if it's a discovery command
                    List<SqlServerInfo> maintainedServers = GetMaintainedServers(servers);
                    if (maintainedServers.Count > 0)
                    {
                        // Joins the maintained server names with "|"; for example, SRV1 and SRV2
                        // give "SRV1|SRV2". Aggregate throws on an empty list, which the count
                        // check above prevents.
                        JobInfo.Command.MaintainedServers = maintainedServers.Select(x => x.DiscoveryParams.ServerInstance.ServerName).ToList().Aggregate((x, y) => x + "|" + y);
                    }
                    else
                    {
                        JobInfo.Command.MaintainedServers = string.Empty;
                    }

                    // Discovery commands are executed even when related servers are in
                    // maintenance.
                    if (maintainedServers.Count > 0 && !(JobInfo.Command is DiscoveryCommand))
                    {
                        // The command is not executed only when every related server is
                        // maintained; for example, 2 of 2 maintained skips the run, while 1 of 2
                        // runs it.
                        if (maintainedServers.Count() == servers.Count())
                        {
                            m_result = JobResultEnum.Skipped;
                            JobInfo.Command.Message = Shared.Properties.Resources.Skipped_Maintenance_period;
                        }
                        else
                        {
                            JobInfo.Command.Message = "skipped servers";
                            // Partial maintenance still executes the command, with a message
                            // marking that servers were skipped.
                            m_result = JobInfo.Command.Execute();
                        }
                    }
                    else
                    {
                        if (JobInfo.Command is DiscoveryCommand)
                        {
                            // Copies the discovery settings from the command onto its Manager
                            // before Execute.
                            SetManager();
                        }
                        m_result = JobInfo.Command.Execute();
                    }
                }
                catch (Exception e)
                {
                    // An exception leaves m_result at Fail, as set by OnStarted.
                    Logger.Exception(e);
                }
                finally
                {
                    OnCompleted();
                }
            });
            // Waiting makes Execute synchronous: the timer thread, or the RunJobNow caller, is
            // held until OnCompleted has finished.
            m_workerTask.Wait(); //synchronous processing
            // Rescheduling after the run means the next interval is measured from completion.
            SetNextSchedule();
        }

        private void SetManager()
        {
            DiscoveryCommand discoveryCommand = JobInfo.Command as DiscoveryCommand;
            
            // Domain scanning forces IP range scanning off and SSRP on, and leaves the command's
            // own IP, port, SCM and WMI flags unused.
            if(discoveryCommand.DomainScanEnabled)
            {
                discoveryCommand.Manager.IpRangeScanEnabled = false;
                discoveryCommand.Manager.SsrpScanEnabled = true;
                discoveryCommand.Manager.DomainScanEnabled = true;
                discoveryCommand.Manager.DomainName = discoveryCommand.DomainName;
                discoveryCommand.Manager.Login = discoveryCommand.DomainLogin;
                discoveryCommand.Manager.Password = discoveryCommand.DomainPassword;
            }
            else
            {
                discoveryCommand.Manager.DomainScanEnabled = false;
                discoveryCommand.Manager.IpRangeScanEnabled = discoveryCommand.IpScanEnabled;
                discoveryCommand.Manager.PortScanEnabled = discoveryCommand.PortScanEnabled;
                discoveryCommand.Manager.PortRangeStart = discoveryCommand.PortRangeFrom;
                discoveryCommand.Manager.PortRangeEnd = discoveryCommand.PortRangeTo;
                discoveryCommand.Manager.ScmScanEnabled = discoveryCommand.ScmScanEnabled;
                discoveryCommand.Manager.WmiScanEnabled = discoveryCommand.WmiScanEnabled;
                discoveryCommand.Manager.SsrpScanEnabled = discoveryCommand.SsrpScanEnabled;
            }

            // The IP range and the instance-type flags are copied in both modes.
            discoveryCommand.Manager.IpRangeStart = discoveryCommand.IpRangeFrom;
            discoveryCommand.Manager.IpRangeEnd = discoveryCommand.IpRangeTo;
            discoveryCommand.Manager.SqlServerInstScanEnabled = discoveryCommand.SQLScanEnabled;
            discoveryCommand.Manager.SsasInstScanEnabled = discoveryCommand.SSASScanEnabled;
            discoveryCommand.Manager.SsisInstScanEnabled = discoveryCommand.SSISScanEnabled;
            discoveryCommand.Manager.SsrsInstScanEnabled = discoveryCommand.SSRSScanEnabled;
        }

        private List<SqlServerInfo> GetMaintainedServers(List<SqlServerInfo> relatedServers)
        {
            // A server counts as maintained only when its maintenance info exists and is Active,
            // the current time lies strictly between DateFrom and DateTo, and the server is not a
            // snapshot.
            return relatedServers.Where(relatedServer => relatedServer.MaintenanceInfo != null &&
                    relatedServer.MaintenanceInfo.DateFrom < DateTime.Now &&
                    relatedServer.MaintenanceInfo.DateTo > DateTime.Now &&
                    !relatedServer.IsSnapshot && relatedServer.MaintenanceInfo.Active).ToList();
        }

        private void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread raised by the timer.
            Execute();
        }

        private void OnCompleted()
        {
            // The end time is taken before any alert or mail work, so Duration covers only the
            // command run.
            m_endTime = DateTime.Now;

            try
            {
                UIServiceController.UpdateJobStatus(JobInfo.Id, JobStatusEnum.Idle);

                // A missing target or message falls back to the resource text, so those alert
                // fields are not null.
                var alert = new Alert()
                {
                    Action = JobInfo.Command.Action,
                    ServerInstance = JobInfo.Command.CommandTargetInfo ?? Shared.Properties.Resources.Job_OnCompleted_N_a,
                    Time = m_startTime,
                    JobId = JobInfo.Id,
                    Result = m_result,
                    Message = JobInfo.Command.Message ?? Shared.Properties.Resources.Job_OnCompleted_N_a,
                    Duration = m_endTime - m_startTime,
                    JobName = JobInfo.Command.ScheduleName
                };
                AlertManager.Instance.RaiseAlert(alert);

                // Each command type logs its own activity as Scheduled and hands a different
                // payload to email. Health and discovery results go as the attached message,
                // comparison results as the comparison list, and the document path as the file.
                // Snapshots send no email.
                switch (JobInfo.Command)
                {
                    case HealthCommand healthCommand:
                        MainManager.Instance.CentralRepository.LogHealthcheckActivity(healthCommand.ServerList, healthCommand.ListRules, InitializationType.Scheduled);

                        // Passes each health result on to be saved; that saving is not awaited
                        // here.
                        HealthManager.Instance.HealthJob(JobInfo.Command);
                        EmailManager.Instance.SendMailNotification(alert, JobInfo.Notification, null, "", healthCommand.HealthCommandResults);
                        break;

                    case DiscoveryCommand discoveryCommand:

                        MainManager.Instance.CentralRepository.LogDiscoveryActivity(discoveryCommand.DomainScanEnabled, InitializationType.Scheduled);

                        DiscoveryManager.Instance.DiscoveryJob(discoveryCommand, alert, JobInfo.IsAudit);
                        EmailManager.Instance.SendMailNotification(alert, JobInfo.Notification, null, "", discoveryCommand.DiscoveryCommandResults);
                        break;

                    case ComparisonCommand comparisonCommand:

                        MainManager.Instance.CentralRepository.LogComparisonActivity(comparisonCommand.Source, comparisonCommand.Destination, comparisonCommand.FilterList, InitializationType.Scheduled);
                        EmailManager.Instance.SendMailNotification(alert, JobInfo.Notification, comparisonCommand.ComparisonResults);
                        break;

                    case SnapshotCommand snapshotCommand:

                        MainManager.Instance.CentralRepository.LogSnapshotActivity(snapshotCommand.CommandTargetInfo, snapshotCommand.FilterList, InitializationType.Scheduled);

                        break;

                    case DocumentCommand documentCommand:

                        MainManager.Instance.CentralRepository.LogDocumentationActivity(documentCommand.Servers, documentCommand.DocumentationFilters, Path.GetExtension(documentCommand.FilePath), InitializationType.Scheduled);
                        EmailManager.Instance.SendMailNotification(alert, JobInfo.Notification, null, documentCommand.FilePath);

                        break;
                    default:
                        // Other command types get the plain notification chosen by result.
                        EmailManager.Instance.SendMailNotification(alert, JobInfo.Notification);
                        break;
                }
            }
            catch (Exception x)
            {
                Logger.Exception(x);
            }
        }

        private void OnStarted()
        {
            // Fail is the starting value, so a run that throws before assigning a result reports
            // Fail.
            m_result = JobResultEnum.Fail;
            m_startTime = DateTime.Now;
            UIServiceController.UpdateJobStatus(JobInfo.Id, JobStatusEnum.Active);
        }

        private void SetNextSchedule()
        {
            // Clears the previous timer first, so a null schedule or a non-positive interval
            // leaves the job unscheduled and runnable only through Execute.
            CancelSchedule();

            try
            {
                if (JobInfo.Schedule == null)
                {
                    return;
                }
                var nextInterval = JobInfo.Schedule.GetNextInterval();
                // A zero or negative interval means no further run is armed.
                if (nextInterval > TimeSpan.Zero)
                {
                    // The interval is in milliseconds; for example, a 90-second gap gives 90000.
                    m_timer.Interval = nextInterval.TotalMilliseconds;
                    m_timer.Elapsed += m_timer_Elapsed;
                    m_timer.Start();
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // A failure while arming cancels again, so no half-set timer stays active.
                CancelSchedule();
            }
        }
    }
}
