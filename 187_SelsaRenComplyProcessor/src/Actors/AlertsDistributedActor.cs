/*
 * Collects alert reports on an instance and forwards them to central. A CheckDataAlertsMessage
 * tests each cached data monitor against the SQL event it carries, and a CheckSystemAlertsMessage
 * runs the disk-space monitors whose timers are due. Both append hits to PendingAlertReports and
 * register them on a shared total throttle. PerformRegularAlertingTasksMessage is the periodic
 * driver: it queues a system check when the 30-second timer fires, and it queues
 * SendAlertReportsMessage when reports are pending and the throttle allows. Every handler first
 * verifies it runs on the actor thread, so the pending list is only touched from that thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using StatementType = SelsaRen.Comply.Shared.Alerts.StatementType;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Common.Logging;
using SelsaRen.Shared.Engine;
using gudusoft.gsqlparser;

namespace SelsaRen.Comply.Processor.Actors
{
    internal sealed class AlertsDistributedActor : AlertsActor,
        SelsaRen.Shared.Engine.IVisitor<CheckDataAlertsMessage>,
        SelsaRen.Shared.Engine.IVisitor<CheckSystemAlertsMessage>,
        SelsaRen.Shared.Engine.IVisitor<PerformRegularAlertingTasksMessage>,
        SelsaRen.Shared.Engine.IVisitor<SendAlertReportsMessage>
    {
        internal AlertsDistributedActor(ComplyProcessor processor, Configuration config)
            : base(ActorType.AlertsDistributedActor, ActorCategory.DistributedComply, processor, config)
        {
            this.PendingAlertReports = new List<AlertReport>();
        }

        #region Public properties

        /// <summary>
        /// Fed by every report added from data and system checks, and built with 60 and a
        /// one-minute span; while ShouldSlowDown is true, the periodic task holds sending back and
        /// reports pile up in PendingAlertReports.
        /// </summary>
        private readonly Throttle m_totalReportsThrottle = new Throttle(60, new TimeSpan(0, 1, 0));
        /// <summary>
        /// Gates how often the periodic task queues a CheckSystemAlertsMessage to this actor.
        /// </summary>
        private readonly AlertTimer m_systemCheckTimer = new AlertTimer(DateTimeOffset.Now, TimeSpan.FromSeconds(30));
        /// <summary>
        /// Cleared only after central replies with success, so reports from a failed or skipped
        /// send stay here for the next attempt.
        /// </summary>
        public List<AlertReport> PendingAlertReports { get; set; }

        #endregion Public properties

        #region IVisitor<CheckDataAlertsMessage> Members

        /// <summary>
        /// Does nothing while acquisition is stopped. A monitor is skipped if it is disabled, or if
        /// its report options ask for throttling and its own throttle says to slow down.
        /// </summary>
        public void Visit(CheckDataAlertsMessage visited)
        {
            this.VerifyIsActorThread();

            if (this.CurrentConfiguration.IsStopped)
            {
                return;
            }

            try
            {
                // Set only after a mapping succeeds; if the cast or the mapping throws, the empty
                // catch leaves it false and the next eligible monitor tries again.
                bool operationMapped = false;
                foreach (var monitor in this.CachedDataAlerts)
                {
                    if (monitor.Enabled)
                    {
                        Throttle mt = monitor.Throttle;
                        if (!monitor.ReportOptions.ThrottleReports || !mt.ShouldSlowDown)
                        {
                            try
                            {
                                if (!operationMapped)
                                {
                                    TSqlStatementType source = (TSqlStatementType)visited.SQLEvent.Operation.Value;
                                    // The value is overwritten on the shared event once, so later
                                    // monitors in the loop see the already mapped value.
                                    visited.SQLEvent.Operation = (int)StatementType.ToSqlOperation(source);
                                    operationMapped = true;
                                }
                            }
                            catch
                            {
                            }
                            // Runs even when mapping failed, so the condition then sees the raw
                            // operation value.
                            if (monitor.CheckCondition(visited.SQLEvent))
                            {
                                // A hit counts against both the monitor's own throttle and the
                                // total throttle.
                                mt.RegisterActivity();
                                AlertReport rep = new AuditEventReport(monitor);
                                Logger.Info("Adding report for monitor {0}", monitor.Name);
                                this.PendingAlertReports.Add(rep);
                                this.m_totalReportsThrottle.RegisterActivity();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop for this event; reports already added stay pending.
                Logger.Exception(e);
            }
        }

        #endregion

        #region IVisitor<SendReportsMessage> Members

        public void Visit(SendAlertReportsMessage visited)
        {
            this.VerifyIsActorThread();

            try
            {
                // Returns with nothing to do, so no message goes to central when the list is
                // empty.
                if (this.PendingAlertReports.Count == 0)
                {
                    return;
                }

                string serializedAlerts = AlertingWrapperForWCF.SerializeToString(this.PendingAlertReports);
                var listMessage = new CommAlertsSendTriggeredToCentral(serializedAlerts);
                // Without a client the reports stay pending and are retried on a later periodic
                // tick.
                if (this.Parent == null || this.Parent.Client == null)
                {
                    Logger.Warning("Can't find communication manager!");
                    return;
                }

                // The whole list goes in one message, and the call waits with a 30000 timeout for
                // the reply.
                ReplyMessage<CommAlertsSendTriggeredToCentral> response = this.Parent.Client.SendMessage<CommAlertsSendTriggeredToCentral>(listMessage, 30000);

                if (response.Success)
                {
                    // The list is only emptied on success; an unsuccessful reply keeps every
                    // report for resending.
                    this.PendingAlertReports.Clear();
                }
                else
                {
                    Logger.Warning("Central did not respond with success message.");
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        #endregion // IVisitor<SendReportsMessage> Members

        #region IVisitor<CheckSystemAlertsMessage> Members

        public void Visit(CheckSystemAlertsMessage visited)
        {
            this.VerifyIsActorThread();

            if (this.CurrentConfiguration.IsStopped)
            {
                return;
            }

            try
            {
                // Only DiskSpaceMonitor instances produce reports; other system monitors whose
                // timer triggers add nothing here.
                foreach (var monitor in this.CachedSystemAlerts)
                {
                    if (monitor.Enabled)
                    {
                        if (monitor.Timer.ShouldTrigger)
                        {
                            DiskSpaceMonitor diskSpace = monitor as DiskSpaceMonitor;
                            if (diskSpace != null)
                            {
                                // A null result means the disk-space check found nothing to
                                // report.
                                AlertReport rep = this.CheckDiskSpace(diskSpace);
                                if (rep != null)
                                {
                                    this.PendingAlertReports.Add(rep);
                                    this.m_totalReportsThrottle.RegisterActivity();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        #endregion // IVisitor<CheckSystemAlertsMessage> Members

        #region IVisitor<PerformRegularAlertingTasksMessage> Members

        public void Visit(PerformRegularAlertingTasksMessage visited)
        {
            this.VerifyIsActorThread();

            // The system check is posted to this actor with this actor's type as both sender and
            // receiver, at AboveNormal priority.
            if (this.m_systemCheckTimer.ShouldTrigger)
            {
                this.SendMessage(new CheckSystemAlertsMessage(this.Type, this.Type), MessagePriority.AboveNormal);
            }

            // Sending waits while the total throttle is slowing down, even if reports are pending.
            if (!this.m_totalReportsThrottle.ShouldSlowDown && this.PendingAlertReports.Count > 0)
            {
                this.SendMessage(new SendAlertReportsMessage());
            }
        }

        #endregion

        /// <summary>
        /// Queues the new monitor list to this actor for rebuilding. A non-central instance also
        /// reports whether acquisition runs and resets the disk-space toggle on a restart.
        /// </summary>
        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
        {
            this.VerifyIsActorThread();
            try
            {
                // Enqueue UpdateAlertsOnThisInstanceMessage.
                var MyAlertMonitors = message.NewConfiguration.AlertingConfiguration.Alerts.ToList();
                this.EnqueueMessage(new UpdateAlertsOnThisInstanceMessage(MyAlertMonitors));

                if (!this.InstanceId.IsCentral)
                {
                    // Report back to the instance
                    bool IsAcqRunning = !message.NewConfiguration.IsStopped;
                    this.Parent.Client.SendMessage<CommInstanceStatus>(new CommInstanceStatus(this.InstanceId, IsAcqRunning), 30000);

                    // If the instance was inactive, aquisition is stopped in Acquisition service.
                    // When the acqusiton is resumed, preset new algorithm will be used,
                    // because service will loose actual HDD statistics.
                    bool WasDormant = CurrentConfiguration.IsStopped;
                    // The monitor is looked up in the current Alerts, not in the new list just
                    // queued.
                    var DiskSpace = Alerts.FirstOrDefault(a => a.AlertType == AlertType.SystemAuditingDiskSpace) as DiskSpaceMonitor;
                    if (DiskSpace != null)
                    {
                        // For example, if the old configuration was stopped and the new one is
                        // not, IsTooggled is cleared; any other combination leaves it unchanged.
                        if (WasDormant && IsAcqRunning)
                        {
                            DiskSpace.IsTooggled = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }
    }
}
