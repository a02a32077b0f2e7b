/*
 * Runs the central alerting loop. A periodic tick fires three timers, which queue system-alert
 * checks and request individual and aggregate e-mails. A check dispatches on the monitor type: it
 * produces disk reports directly, switches on data-integrity checking, or requests the CRD size,
 * and the size reply is then compared against a threshold. Every report produced here passes
 * through IncomingAlertReportsMessage, which hands it to the mail queue, the GUI manager and the
 * CRD insert. Settings changes narrow the configured alerts to this instance and forward the SMTP
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Email;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Shared.Engine;
using SelsaRen.Common.Logging;
using System.Security.Cryptography;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Processor.Actors
{
    /// <summary>
    /// Each visitor first calls VerifyIsActorThread, because the handlers read and change
    /// TriggeredAlertReports and the cached alert state without any locking.
    /// </summary>
    sealed class AlertsCentralActor : AlertsActor,
        IVisitor<CheckSystemAlertsMessage>,
        IVisitor<IncomingAlertReportsMessage>,
        IVisitor<TamperingDetectedMessage>,
        IVisitor<ChangeSystemSettingsMessage>,
        IVisitor<PerformRegularAlertingTasksMessage>,
        IVisitor<CrdSizeReplyMessage>
    {
        internal AlertsCentralActor(ComplyProcessor processor, Configuration configuration)
        : base(ActorType.AlertsCentralActor, ActorCategory.CentralComply, processor, configuration)
        {
            // Holds reports across messages; entries are pruned only when an
            // IncomingAlertReportsMessage arrives.
            TriggeredAlertReports = new List<AlertReport>();
        }

        #region Properties

        /// <summary>
        /// Each timer gets a DateTimeOffset and a TimeSpan. This one is given a time two minutes
        /// after construction and a three-minute span, while the two below get the construction
        /// time with five-second and thirty-second spans.
        /// </summary>
        readonly AlertTimer m_sendAggregateEmailTimer = new AlertTimer(DateTimeOffset.Now.AddMinutes(2), TimeSpan.FromMinutes(3));
        readonly AlertTimer m_sendIndividualEmailTimer = new AlertTimer(DateTimeOffset.Now, TimeSpan.FromSeconds(5));
        public List<AlertReport> TriggeredAlertReports { get; private set; }
        readonly AlertTimer m_systemCheckTimer = new AlertTimer(DateTimeOffset.Now, TimeSpan.FromSeconds(30));

        #endregion

        #region Message visitors

        public void Visit(IncomingAlertReportsMessage visited)
        {
            Logger.Info("Received IncomingAlertReportsMessage.");

            VerifyIsActorThread();

            // A null list is ignored. An empty list still runs every step below: old reports are
            // pruned and an empty CRD insert is sent.
            if (visited.TriggeredAlertReports == null)
            {
                Logger.Warning("IncomingAlertReportsMessage did not contain any alert reports.");

                return;
            }

            // Copied once so that the e-mail filter, the GUI filter and the CRD insert all work
            // from the same snapshot.
            List<AlertReport> incomingAlertReports = visited.TriggeredAlertReports.ToList();

            // Remove all alert reports which should not be left.
            foreach (var alertReport in TriggeredAlertReports.ToList())
            {
                // Iterating a ToList copy lets Remove change the real list without breaking the
                // enumeration. The test is plain equality with InformMe.Not, not a flag check.
                if (alertReport.Options.NotificationOptions == InformMe.Not)
                {
                    TriggeredAlertReports.Remove(alertReport);
                }
            }

            // The same report objects are stored, so the flag clearing below also changes what
            // TriggeredAlertReports holds.
            TriggeredAlertReports.AddRange(incomingAlertReports);

            List<AlertReport> emailReports = incomingAlertReports.Where(r => r.Options.NotificationOptions.HasFlag(InformMe.ByEmail)).ToList();

            if (emailReports.Count > 0)
            {
                // E-mail is handed to the mail queue, and ByEmail is then cleared on each sent
                // report, leaving only its other channel flags set.
                SendMessage(new EnqueueMailReportsMessage(emailReports));

                foreach (var email in emailReports)
                {
                    email.Options.NotificationOptions &= ~InformMe.ByEmail;
                }
            }

            List<AlertReport> gmReports = incomingAlertReports.Where(r => r.Options.NotificationOptions.HasFlag(InformMe.ThroughGui)).ToList();

            if (gmReports.Count > 0)
            {
                List<AlertReportEntity> gmReportsEntities = gmReports.Select(p => p.ToEntity()).ToList();

                // If no GUI manager is found, the send is skipped, but ThroughGui is still cleared
                // below, so these reports are not offered to the GUI again from here.
                CommunicationId gmId = this.Parent.Central.GetGuiManager();

                if (gmId != null)
                {
                    // Only the new GUI reports are sent, marked as a partial list.
                    Parent.Central.SendMessage<CommAlertsReceived>(
                        new CommAlertsReceived
                            {
                                Alerts = gmReportsEntities,
                                PartialList = true
                            },
                            id: gmId,
                            timeout: 30000
                        );
                }

                foreach (var gmReport in gmReports)
                {
                    gmReport.Options.NotificationOptions &= ~InformMe.ThroughGui;
                }
            }

            // Every incoming report is sent for CRD storage whatever its notification options are;
            // AlertsCrdActor handles this message.
            SendMessage(new InsertAlertReportsIntoCrdMessage(incomingAlertReports.Select(p => p.ToEntity()).ToList()));
        }

        public void Visit(CheckSystemAlertsMessage visited)
        {
            VerifyIsActorThread();

            // An exception from any monitor is logged and ends this pass, so the alerts later in
            // the list wait for the next check.
            try
            {
                foreach (var systemAlert in CachedSystemAlerts)
                {
                    // An alert is checked only when it is enabled and its own timer is due, on top
                    // of the thirty-second check timer.
                    if (systemAlert.Enabled == false || systemAlert.Timer.ShouldTrigger == false)
                    {
                        continue;
                    }

                    // The type tests run in order; a monitor matching none of the three types is
                    // passed over.
                    var diskSpaceMonitor = systemAlert as DiskSpaceMonitor;

                    if(diskSpaceMonitor != null)
                    {
                        // Disk reports are queued as incoming so they take the normal e-mail,
                        // console and repository path.
                        var diskReport = CheckDiskSpace(diskSpaceMonitor);

                        if (diskReport != null)
                        {
                            EnqueueMessage(new IncomingAlertReportsMessage(new List<AlertReport> { diskReport }));
                        }

                        continue;
                    }

                    var tamperingMonitor = systemAlert as CrdTamperingMonitor;

                    if (tamperingMonitor != null)
                    {
                        SendMessage(new StartStopDataIntegrityMessage(true));
                        continue;
                    }

                    var crdSizeMonitor = systemAlert as CrdSizeMonitor;

                    if (crdSizeMonitor != null)
                    {
                        // AlertsCrdActor reads the database size and answers with a
                        // CrdSizeReplyMessage, which the last visitor in this class evaluates.
                        SendMessage(new CrdSizeCheckMessage());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public void Visit(PerformRegularAlertingTasksMessage visited)
        {
            VerifyIsActorThread();

            // Each timer is tested independently, so a single tick can start all three tasks.
            if (m_systemCheckTimer.ShouldTrigger)
            {
                EnqueueMessage(new CheckSystemAlertsMessage(Type, Type));
            }

            if (m_sendIndividualEmailTimer.ShouldTrigger)
            {
                SendMessage(new SendIndividualEmailMessage());
            }

            if (m_sendAggregateEmailTimer.ShouldTrigger)
            {
                SendMessage(new SendAggregateEmailMessage());
            }
        }

        public void Visit(TamperingDetectedMessage visited)
        {
            Logger.Info("Received TamperingDetectedMessage.");

            VerifyIsActorThread();

            // Uses the first cached alert of the data-tampering type. If there is none, or it is
            // not a CrdTamperingMonitor, the detection produces no report.
            CrdTamperingMonitor alert = CachedSystemAlerts.FirstOrDefault(alertic => alertic.AlertType == AlertType.SystemDataTampering) as CrdTamperingMonitor;

            if (alert != null)
            {
                TamperingDetectedReport tarc = new TamperingDetectedReport(alert);
                EnqueueMessage(new IncomingAlertReportsMessage(new List<AlertReport> { tarc }));
            }
        }

        #endregion

        /// <summary>
        /// Only logs; this actor's alert list is changed through ChangeSystemSettingsMessage.
        /// </summary>
        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
        {
            Logger.Info("Alerts actor received message to update its configuration");
        }


        private void ReadNewAlerts(UpdateConfigurationMessage message)
        {
        }


        public void Visit(ChangeSystemSettingsMessage visited)
        {
            VerifyIsActorThread();

            // Without an alerting configuration, the alert list is emptied and the method returns
            // before the SMTP settings are read.
            if (visited.SystemSettings.AlertingConfiguration == null || visited.SystemSettings.AlertingConfiguration.Alerts == null)
            {
                Logger.Info("Received new settings. No alerts were found.");

                Alerts = new List<AlertsMonitor>();

                return;
            }

            List<AlertsMonitor> allAlerts = visited.SystemSettings.AlertingConfiguration.Alerts.ToList();
            // Keeps only the alerts whose Servers list contains this instance's id.
            List<AlertsMonitor> centralInstanceAlerts = allAlerts.Where(alert => alert.Servers.Any(s => s == Parent.InstanceId)).ToList();

            if (centralInstanceAlerts.Any() == false)
            {
                Logger.Info("Received new settings. No alerts for central were found.");

                Alerts = new List<AlertsMonitor>();
            }
            else
            {
                // A non-empty set is applied through a queued message rather than assigned here.
                EnqueueMessage(new UpdateAlertsOnThisInstanceMessage(centralInstanceAlerts));
            }

            // Only the first SMTP entry is used; with none, no SMTP change is sent.
            SmtpSettings smtp = visited.SystemSettings.AlertingSmtpSettings.FirstOrDefault();

            if (smtp != null)
            {
                SendMessage(new ChangeSmtpSettingsMessage(smtp));
            }
        }
        

        /// <summary>
        /// Two-state check on IsTooggled: one report is raised when the size first goes above
        /// MaximumCrdSize, and one report built with true is raised when it falls back to or below
        /// that limit. No reports are raised in between. Example with a maximum of 10: replies of
        /// 12, 13 and 9 give a report, nothing, then the true report.
        /// </summary>
        public void Visit(CrdSizeReplyMessage visited)
        {
            VerifyIsActorThread();

            long bytes = visited.SizeInBytes;

            CrdSizeMonitor alert = CachedSystemAlerts.FirstOrDefault(a => a.AlertType == AlertType.SystemCrdFileSize) as CrdSizeMonitor;

            if (alert != null)
            {
                // The byte count is converted to the alert's unit before the comparison, so
                // MaximumCrdSize is compared in that unit. CrdSize is updated on every reply, even
                // when no report follows.
                long size = FileSystemHelper.BytesToUnit(bytes, alert.Unit);
                alert.CrdSize = size;

                if (alert.IsTooggled == false)
                {
                    if (size > alert.MaximumCrdSize)
                    {
                        CrdSizeReport crd = new CrdSizeReport(alert, false);
                        EnqueueMessage(new IncomingAlertReportsMessage(new List<AlertReport> { crd }));
                        alert.IsTooggled = true;
                    }
                }
                else
                {
                    if (size <= alert.MaximumCrdSize)
                    {
                        CrdSizeReport crdr = new CrdSizeReport(alert, true);
           
                        EnqueueMessage(new IncomingAlertReportsMessage(new List<AlertReport> { crdr }));
                        alert.IsTooggled = false;
                    }
                }
            }
        }
    }
}
